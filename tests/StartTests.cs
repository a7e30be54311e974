/*
 * Checks start-up from stored user data: the loading window, the menu's labels and colour, the
 * order in which the daily bonus and the gift bag appear, what the back key does on the menu, and
 * the O, R and C keys and backgrounding.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsLoadingThenMenuWithBonusThenGiftBag()
    {
        // Loading still shows at 1 s and is gone by 4 s; a fresh player then sees zero labels,
        // theme 0's colour and the daily bonus ahead of the gift bag.
        Run("wait 1");
        Assert.NotNull(Live<LoadingWindow>());
        Run("wait 3");
        Assert.Null(Live<LoadingWindow>());
        Assert.Equal("0", Menu.highScoreLabel.text);
        Assert.Equal("0", Menu.moneyBehaviour.moneyLabel.text);
        Assert.Equal(UserData.GetThemeColor(0), Menu.playBtnSprite.color);
        Assert.NotNull(Live<DailyBonusWindow>());
        Assert.Null(Live<GiftBagWindow>());

        Run("key Escape", "wait 1");
        Assert.Null(Live<DailyBonusWindow>());
        Assert.NotNull(Live<GiftBagWindow>());
    }

    [Fact]
    public void LaterStartSameDayGoesStraightToGiftBag()
    {
        // One bonus claimed, with a last login time of now, counts as the same day, so no bonus
        // window is offered.
        UserData.SetBounsCount(1);
        UserData.SetLastLoginTime(Constance.GetCurrentTime());
        UserData.SetHighestScore(12);
        Run("wait 4");
        Assert.Null(Live<DailyBonusWindow>());
        Assert.NotNull(Live<GiftBagWindow>());
        Assert.Equal("12", Menu.highScoreLabel.text);
    }

    [Fact]
    public void BackKeyClosesTheTopWindowAndOnTheMenuLeavesAfterTheGiftBag()
    {
        StartToMenu();
        // On the menu, the first Escape brings up the gift bag instead of quitting; only the
        // second asks to quit.
        Run("key Escape");
        Assert.NotNull(Live<GiftBagWindow>());
        Assert.False(Host.quitRequested);
        Run("key Escape");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void BackKeyOnTheMenuWithoutGiftBagLeavesAfterTheAd()
    {
        StartToMenu();
        // With showGift off, a single Escape quits.
        AdsMgr.showGift = false;
        Run("key Escape");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void GameKeysCycleThemeResumeClearDataAndBackgroundShowsGiftBag()
    {
        StartToMenu();
        // O moves to theme 1, R resumes after Pause, C resets gems, owned characters and sound to
        // a new player's state, and backgrounding brings up the gift bag.
        Run("key O");
        Assert.Same(GamePlay.Instance.allThemeData[1].skyMaterial, GamePlay.Instance.skybox.material);

        GamePlay.Instance.Pause();
        Run("key R");
        Assert.Equal(1f, Time.timeScale);

        UserData.SetMoney(70);
        UserData.SetCharState(3, false);
        UserData.SetSoundState(false);
        Run("key C");
        Assert.Equal(0, UserData.GetMoney());
        Assert.Equal(1, UserData.GetOwnCharNum());
        Assert.True(UserData.HasSound());

        Run("background");
        Assert.NotNull(Live<GiftBagWindow>());
    }
}
