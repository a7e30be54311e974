/*
 * Drives the skin window by tapping its items to check buying and choosing characters and themes,
 * and the random-pick options. Prices come from RoleScrollView.CharPrice and
 * ThemeScrollView.ThemePrice, and gem totals are set through UserData before tapping. The tap
 * argument is one more than the item index: "3" means items[2] and character ID 2, and "4" means
 * theme ID 3.
 */
using UnityEngine;
using Xunit;

public class SkinTests : GameTest
{
    static SkinWindow Skin { get { return SkinWindow.Instance; } }

    [Fact]
    public void LockedCharacterIsBoughtWhenGemsSufficeThenChosenForTheGame()
    {
        StartToMenu();
        Run("tap MenuWindow.OnSkinBtnClick", "wait 0.5");
        // A new player owns 1 of 19 characters; item 0 is selected and item 2 is locked.
        Assert.Equal("1/19", Skin.progressText.text);
        Assert.True(Skin.roleScrollView.items[0].selected.activeSelf);
        Assert.True(Skin.roleScrollView.items[2].locked.activeSelf);

        UserData.SetMoney(RoleScrollView.CharPrice - 1);
        // One gem short: the shortage toast shows, and both the count and the gems stay unchanged.
        Run("tap CharItem.OnClickItem 3");
        Assert.Equal("钻石数量不足", Skin.toast.text);
        Assert.Equal("1/19", Skin.progressText.text);
        Assert.Equal(RoleScrollView.CharPrice - 1, UserData.GetMoney());

        UserData.SetMoney(RoleScrollView.CharPrice + 5);
        // With five gems to spare, the purchase succeeds, leaving 5 gems, unlocking item 2 and
        // raising the count, but it does not select the character.
        Run("tap CharItem.OnClickItem 3");
        Assert.Equal("解锁成功", Skin.toast.text);
        Assert.Equal("2/19", Skin.progressText.text);
        Assert.Equal(5, UserData.GetMoney());
        Assert.False(Skin.roleScrollView.items[2].locked.activeSelf);
        Assert.Equal(0, UserData.GetCurrentSelectedCharID());

        // A second tap on an owned character selects it and swaps the game's role to Role3.
        Run("tap CharItem.OnClickItem 3");
        Assert.Equal(2, UserData.GetCurrentSelectedCharID());
        Assert.Equal("Role3", GamePlay.Instance.GetRole().name);
        Assert.True(Skin.roleScrollView.items[2].selected.activeSelf);
        Assert.False(Skin.roleScrollView.items[0].selected.activeSelf);
    }

    [Fact]
    public void LockedThemeIsBoughtThenChosenWithItsSkyAndColours()
    {
        // The gems equal exactly one theme price, so buying leaves 0.
        UserData.SetMoney(ThemeScrollView.ThemePrice);
        StartToMenu();
        Run("tap MenuWindow.OnSkinBtnClick", "wait 0.5", "tap SkinWindow.OnThemeBtnClick");
        Assert.Equal("1/9", Skin.progressText.text);
        Run("tap ThemeItem.OnClickItem 4");
        Assert.Equal("2/9", Skin.progressText.text);
        Assert.Equal(0, UserData.GetMoney());

        // Choosing theme 3 sets its sky material on the skybox and recolours the play button and
        // the gem sprite with its theme colour.
        Run("tap ThemeItem.OnClickItem 4");
        Assert.Equal(3, UserData.GetCurrentSelectedThemeID());
        Assert.Same(GamePlay.Instance.allThemeData[3].skyMaterial, GamePlay.Instance.skybox.material);
        Assert.Equal(UserData.GetThemeColor(3), Menu.playBtnSprite.color);
        Assert.Equal(UserData.GetThemeColor(3), Skin.gemSprite.color);
    }

    [Fact]
    public void RandomItemsMakeTheNextRoundPickAnotherOwnedOneAndChoosingTurnsThemOff()
    {
        // Character 6 and theme 5 are the only owned items besides 0, so each random pick at the
        // next round has just one other choice.
        UserData.SetCharState(6, false);
        UserData.SetThemeState(5, false);
        StartToMenu();
        Run("tap MenuWindow.OnSkinBtnClick", "wait 0.5", "tap RandomCharItem.OnClickItem");
        Assert.True(Skin.roleScrollView.randomCharItem.selected.activeSelf);
        Assert.False(Skin.roleScrollView.items[0].selected.activeSelf);
        Run("tap SkinWindow.OnThemeBtnClick", "tap RandomThemeItem.OnClickItem", "tap SkinWindow.OnBackBtnClick", "wait 0.5");

        PlayUntilHit();
        Run("key Escape", "tap MenuWindow.OnSkipBtnClick");
        Assert.Equal(6, UserData.GetCurrentSelectedCharID());
        Assert.Equal(5, UserData.GetCurrentSelectedThemeID());
        Assert.Same(GamePlay.Instance.allThemeData[5].skyMaterial, GamePlay.Instance.skybox.material);

        // Tapping an ordinary character item turns random choice off and clears the random item's
        // mark.
        Run("key Escape", "tap MenuWindow.OnSkinBtnClick", "wait 0.5", "tap CharItem.OnClickItem");
        Assert.False(UserData.IsRandomChar());
        Assert.False(Skin.roleScrollView.randomCharItem.selected.activeSelf);
    }
}
