/*
 * Each test starts at the menu, drives windows with scripted Run steps (taps, key presses, waits,
 * going to the background) and then checks which windows are live and what UserData holds.
 * Purchase taps give nothing until AndroidJavaObject.answer is set to "0". AudioSource.played
 * records every clip that is played.
 */
using UnityEngine;
using Xunit;

public class WindowTests : GameTest
{
    [Fact]
    public void DialogRunsOkOrCancelAndTheBackKeyClosesItWithoutEither()
    {
        StartToMenu();
        string ran = "";
        DialogWindow.Show("sure?", () => ran += "ok", () => ran += "cancel");
        DialogWindow dialog = Live<DialogWindow>();
        Assert.Equal("sure?", dialog.labelMsg.text);
        Assert.True(dialog.btnCancel.gameObject.activeSelf);
        // The short wait lets the dialog finish closing, so Live returns null afterwards.
        Run("tap DialogWindow.btnCancel", "wait 0.02");
        Assert.Equal("cancel", ran);
        Assert.Null(Live<DialogWindow>());

        DialogWindow.Show("done", () => ran += "ok");
        dialog = Live<DialogWindow>();
        // With only one callback, the dialog hides Cancel and moves OK to x 0.
        Assert.False(dialog.btnCancel.gameObject.activeSelf);
        Assert.Equal(0f, dialog.btnOk.transform.localPosition.x);
        Run("tap DialogWindow.btnOk", "wait 0.02");
        // ran keeps its text across dialogs, so "cancelok" shows that only the OK callback ran
        // this time.
        Assert.Equal("cancelok", ran);

        DialogWindow.Show("back", () => ran += "ok", () => ran += "cancel");
        // Escape closes the dialog without running either callback and opens no GiftBagWindow.
        Run("key Escape");
        Assert.Equal("cancelok", ran);
        Assert.Null(Live<DialogWindow>());
        Assert.NotNull(Live<MenuWindow>());
        Assert.Null(Live<GiftBagWindow>());
    }

    [Fact]
    public void ShopPackAddsGemsOnlyWhenPaidAndGoesBackToTheMenu()
    {
        StartToMenu();
        Run("tap MenuWindow.OnShopBtnClick", "wait 0.5");
        Assert.NotNull(Live<ShopWindow>());
        Assert.False(Menu.playBtn.activeSelf);
        Run("tap ShopWindow.OnClickItem3");
        // The first tap comes before answer is set, so it adds no gems.
        Assert.Equal(0, UserData.GetMoney());

        AndroidJavaObject.answer = "0";
        Run("tap ShopWindow.OnClickItem3", "tap ShopWindow.OnClickItem6", "wait 1");
        // Both packs bought together give 8700, and the label shows it with a thousands separator.
        Assert.Equal(8700, UserData.GetMoney());
        Assert.Equal("8,700", ShopWindow.Instance.moneyBehaviour.moneyLabel.text);

        Run("key Escape", "wait 0.5");
        Assert.Null(Live<ShopWindow>());
        Assert.True(Menu.playBtn.activeSelf);
    }

    [Fact]
    public void ShopOpenedFromTheSkinWindowGoesBackToIt()
    {
        StartToMenu();
        Run("tap MenuWindow.OnSkinBtnClick", "wait 0.5", "tap SkinWindow.OnShopBtnClick", "wait 0.5");
        Assert.Null(Live<SkinWindow>());
        Assert.NotNull(Live<ShopWindow>());
        Run("tap ShopWindow.OnBackBtnClick", "wait 0.5");
        Assert.Null(Live<ShopWindow>());
        Assert.NotNull(Live<SkinWindow>());
    }

    [Fact]
    public void PaidGiftBagClaimGivesFiftyGemsWithFlyingGems()
    {
        StartToMenu();
        // Going to the background opens the gift bag, and the tap before answer is set leaves it
        // open.
        Run("background", "tap GiftBagWindow.btnReceive");
        Assert.NotNull(Live<GiftBagWindow>());
        Assert.Equal(0, UserData.GetMoney());

        AndroidJavaObject.answer = "0";
        Run("tap GiftBagWindow.btnReceive", "wait 0.02");
        Assert.Null(Live<GiftBagWindow>());
        Assert.Equal(50, UserData.GetMoney());
        // The claim spawns 25 GemEffect objects, which are all gone after three seconds.
        Assert.Equal(25, UnityEngine.Object.FindObjectsOfType<GemEffect>().Length);
        Run("wait 3");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<GemEffect>());
        Assert.Equal("50", Menu.moneyBehaviour.moneyLabel.text);
    }

    [Fact]
    public void SoundButtonSilencesEverySoundAndTheChoiceIsKept()
    {
        StartToMenu();
        Run("tap MenuWindow.OnSoundOnBtnDown");
        Assert.True(Menu.soundOffBtn.activeSelf);
        Assert.False(Menu.soundOnBtn.activeSelf);
        AudioSource.played.Clear();
        SoundMgr.Instance.PlayLandSound();
        SoundMgr.Instance.PlayPerfectSound();
        SoundMgr.Instance.PlayRewardSound();
        Assert.Empty(AudioSource.played);

        // The scene is rebuilt and the test waits for the menu, so the sound-off choice must
        // survive the rebuild.
        Scene.Build();
        Run("wait 4");
        Assert.True(Menu.soundOffBtn.activeSelf);
        Run("tap MenuWindow.OnSoundOffBtnDown");
        Assert.True(Menu.soundOnBtn.activeSelf);
        // Turning sound back on plays only the button clip.
        Assert.Equal(new[] { SoundMgr.Instance.buttonClip }, AudioSource.played);
    }
}
