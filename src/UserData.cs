/*
 * Every accessor reads or writes PlayerPrefs directly, with nothing cached, and a key never
 * written yields the default given in its getter. Lock flags are kept per id under "CharLock" or
 * "ThemeLock" with the id appended. Ids scans ids in order for owned or unowned ones, and RandomOf
 * draws one from that list for the Random...ID methods.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs. Characters are ids 0-18 and themes 0-8; a new
/// player owns and has selected character 0 and theme 0, with sound and ads on.
/// </summary>
public class UserData
{
    /// <summary>
    /// Nineteen characters and nine themes; Scene also sizes the character and theme item arrays
    /// from these.
    /// </summary>
    public const int CharCount = 19;
    public const int ThemeCount = 9;

    // 每个主题的颜色，用于界面按钮
    static readonly Color[] themeColors = new Color[]
    {
        new Color(255f / 255, 197f / 255, 89f / 255),
        new Color(136f / 255, 204f / 255, 201f / 255),
        new Color(239f / 255, 118f / 255, 122f / 255),
        new Color(125f / 255, 170f / 255, 230f / 255),
        new Color(160f / 255, 205f / 255, 110f / 255),
        new Color(190f / 255, 140f / 255, 220f / 255),
        new Color(245f / 255, 160f / 255, 90f / 255),
        new Color(110f / 255, 200f / 255, 160f / 255),
        new Color(230f / 255, 130f / 255, 180f / 255),
    };

    public static int GetMoney() { return PlayerPrefs.GetInt("Money", 0); }
    public static void SetMoney(int money) { PlayerPrefs.SetInt("Money", money); }
    /// <summary>
    /// Reads, adds and writes back; a negative amount spends, so 500 plus -200 stores 300.
    /// </summary>
    public static void AddMoney(int money) { SetMoney(GetMoney() + money); }

    public static int GetHighestScore() { return PlayerPrefs.GetInt("HighestScore", 0); }
    public static void SetHighestScore(int score) { PlayerPrefs.SetInt("HighestScore", score); }

    /// <summary>
    /// A missing key reads as 1, so sound and ads are on for a new player.
    /// </summary>
    public static bool HasSound() { return PlayerPrefs.GetInt("Sound", 1) == 1; }
    public static void SetSoundState(bool on) { PlayerPrefs.SetInt("Sound", on ? 1 : 0); }

    public static bool HasAds() { return PlayerPrefs.GetInt("Ads", 1) == 1; }
    public static void SetAdsState(bool on) { PlayerPrefs.SetInt("Ads", on ? 1 : 0); }

    public static int GetCurrentSelectedCharID() { return PlayerPrefs.GetInt("CharID", 0); }
    public static void SetCurrentSelectedCharID(int id) { PlayerPrefs.SetInt("CharID", id); }

    public static int GetCurrentSelectedThemeID() { return PlayerPrefs.GetInt("ThemeID", 0); }
    public static void SetCurrentSelectedThemeID(int id) { PlayerPrefs.SetInt("ThemeID", id); }

    /// <summary>
    /// The random choices start off.
    /// </summary>
    public static bool IsRandomChar() { return PlayerPrefs.GetInt("RandomChar", 0) == 1; }
    public static void SetRandomChar(bool on) { PlayerPrefs.SetInt("RandomChar", on ? 1 : 0); }

    public static bool IsRandomTheme() { return PlayerPrefs.GetInt("RandomTheme", 0) == 1; }
    public static void SetRandomTheme(bool on) { PlayerPrefs.SetInt("RandomTheme", on ? 1 : 0); }

    // 锁定状态：true 表示未拥有；0 号角色和 0 号主题默认拥有
    public static bool IsCharLocked(int id) { return PlayerPrefs.GetInt("CharLock" + id, id == 0 ? 0 : 1) == 1; }
    /// <summary>
    /// false stores 0, which means owned.
    /// </summary>
    public static void SetCharState(int id, bool locked) { PlayerPrefs.SetInt("CharLock" + id, locked ? 1 : 0); }

    public static bool IsThemeLocked(int id) { return PlayerPrefs.GetInt("ThemeLock" + id, id == 0 ? 0 : 1) == 1; }
    public static void SetThemeState(int id, bool locked) { PlayerPrefs.SetInt("ThemeLock" + id, locked ? 1 : 0); }

    /// <summary>
    /// A new player owns only id 0, so both counts start at 1.
    /// </summary>
    public static int GetOwnCharNum() { return Ids(CharCount, IsCharLocked, false).Count; }
    public static int GetOwnThemeNum() { return Ids(ThemeCount, IsThemeLocked, false).Count; }

    public static int GetRandomCharID() { return RandomOf(Ids(CharCount, IsCharLocked, false)); }
    public static int GetRandomThemeID() { return RandomOf(Ids(ThemeCount, IsThemeLocked, false)); }
    public static int GetRandomNotOwnCharID() { return RandomOf(Ids(CharCount, IsCharLocked, true)); }
    public static int GetRandomNotOwnThemeID() { return RandomOf(Ids(ThemeCount, IsThemeLocked, true)); }

    static List<int> Ids(int count, System.Func<int, bool> isLocked, bool locked)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < count; i++)
        {
            // Keeps the ids whose lock state equals the wanted one, in ascending order.
            if (isLocked(i) == locked)
            {
                ids.Add(i);
            }
        }
        return ids;
    }

    // -1 when there is none to draw
    static int RandomOf(List<int> ids)
    {
        // Random.Range with int bounds excludes the upper one, so from [0, 4, 7] any of the three
        // can come back.
        return ids.Count == 0 ? -1 : ids[Random.Range(0, ids.Count)];
    }

    /// <summary>
    /// The table has one colour per theme, so the id must be 0 to 8.
    /// </summary>
    public static Color GetThemeColor(int id) { return themeColors[id]; }

    public static int GetGiftBagCount() { return PlayerPrefs.GetInt("GiftBagCount", 0); }
    public static void SetGiftBagCount(int count) { PlayerPrefs.SetInt("GiftBagCount", count); }

    public static int GetBonusCount() { return PlayerPrefs.GetInt("BonusCount", 0); }
    public static void SetBounsCount(int count) { PlayerPrefs.SetInt("BonusCount", count); }

    /// <summary>
    /// The time is kept as a string in the "R" format so parsing gives back the same double.
    /// </summary>
    public static double GetLastLoginTime() { return double.Parse(PlayerPrefs.GetString("LastLoginTime", "0")); }
    public static void SetLastLoginTime(double time) { PlayerPrefs.SetString("LastLoginTime", time.ToString("R")); }

    /// <summary>
    /// Whether two times from Constance.GetCurrentTime fall on the same calendar day here.
    /// </summary>
    public static bool IsSameToday(double a, double b)
    {
        // Both times are read as seconds after the epoch in local time and compared by date, so 0
        // and 86400 are always different days, while two times an hour apart still differ if
        // midnight lies between them.
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return startTime.AddSeconds(a).Date == startTime.AddSeconds(b).Date;
    }

    public static void Clear()
    {
        // Deletes every PlayerPrefs key, so each getter here then returns its default.
        PlayerPrefs.DeleteAll();
    }
}
