/*
 * Checks UserData rules directly: the seven-day bonus, which characters and themes a new player
 * owns, how random picks draw from owned or unowned items, and the local calendar-day comparison
 * used for logins.
 */
using System;
using System.Linq;
using Xunit;

public class UserDataTests : GameTest
{
    [Fact]
    public void DailyBonusGivesOneClaimADayForSevenDays()
    {
        // The first claim gives 50 gems and marks day one; a second tap on the same day gives
        // nothing.
        Run("wait 4", "tap DailyBonusWindow.OnClickGetBtn");
        DailyBonusWindow bonus = DailyBonusWindow.Instance;
        Assert.Equal(50, UserData.GetMoney());
        Assert.True(bonus.items[0].already.activeSelf);
        Assert.True(bonus.items[1].cannot.activeSelf);
        Run("tap DailyBonusWindow.OnClickGetBtn");
        Assert.Equal(50, UserData.GetMoney());

        for (int day = 2; day <= 8; day++)
        {
            // Setting the last login a full day, 86400 s, before this session's login time makes
            // each pass count as the next day.
            UserData.SetLastLoginTime(AppMain.Instance.LoginTime - 86400);
            bonus.FlushBounsBehaviour();
            if (day <= 7) Assert.True(bonus.items[day - 1].normal.activeSelf);
            Run("tap DailyBonusWindow.OnClickGetBtn");
        }
        // Seven claims give 300 gems in all, plus one more character and one more theme; the
        // eighth pass adds nothing and the count stays 7.
        Assert.Equal(300, UserData.GetMoney());
        Assert.Equal(2, UserData.GetOwnCharNum());
        Assert.Equal(2, UserData.GetOwnThemeNum());
        Assert.Equal(7, UserData.GetBonusCount());
        Assert.All(bonus.items, item => Assert.True(item.already.activeSelf));
    }

    [Fact]
    public void NewPlayerOwnsTheFirstCharacterAndThemeAndDrawsOnlyAmongOwned()
    {
        Assert.Equal(1, UserData.GetOwnCharNum());
        Assert.Equal(1, UserData.GetOwnThemeNum());
        // IDs 18 and 8 are the last of 19 characters and 9 themes; with only character 0 owned,
        // the random draw must give 0.
        Assert.True(UserData.IsCharLocked(18) && UserData.IsThemeLocked(8));
        Assert.Equal(0, UserData.GetRandomCharID());

        UserData.SetCharState(7, false);
        UserData.SetThemeState(2, false);
        // A hundred draws over two owned IDs miss one of them only with chance 2 x 0.5^100, so
        // both are expected; unowned draws never return an owned ID.
        int[] chars = Enumerable.Range(0, 100).Select(i => UserData.GetRandomCharID()).Distinct().OrderBy(i => i).ToArray();
        Assert.Equal(new[] { 0, 7 }, chars);
        Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 100).Select(i => UserData.GetRandomThemeID()).Distinct().OrderBy(i => i));
        Assert.DoesNotContain(Enumerable.Range(0, 200).Select(i => UserData.GetRandomNotOwnCharID()), id => id == 0 || id == 7);
        Assert.DoesNotContain(Enumerable.Range(0, 100).Select(i => UserData.GetRandomNotOwnThemeID()), id => id == 0 || id == 2);

        for (int id = 0; id < UserData.ThemeCount; id++) UserData.SetThemeState(id, false);
        // Once every theme is owned, the unowned draw returns -1.
        Assert.Equal(-1, UserData.GetRandomNotOwnThemeID());
    }

    [Fact]
    public void SameTodayFollowsTheCalendarDayAcrossMidnight()
    {
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        Func<DateTime, double> at = t => (t - start).TotalSeconds;
        DateTime midnight = DateTime.Today;
        // 00:30 and 23:54 today share a day; one second before midnight and midnight do not, and
        // neither do the 1970 start and now.
        Assert.True(UserData.IsSameToday(at(midnight.AddHours(0.5)), at(midnight.AddHours(23.9))));
        Assert.False(UserData.IsSameToday(at(midnight.AddSeconds(-1)), at(midnight)));
        Assert.False(UserData.IsSameToday(0, Constance.GetCurrentTime()));
    }
}
