/*
 * Plays whole rounds through Run scripts of handler taps, key presses and waits, with JumpOnto,
 * WaitUntil, PlayUntilHit and Live from GameTest. The tests follow one round from play to the
 * result screen, then cover an early jump, reviving by ad or by payment, skipping back to the
 * menu, the timed gift bag offer and gems kept mid-round. Score is read from the label text, so it
 * is compared as a string and is empty before any landing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    static string Score { get { return Menu.scoreLabel.text; } }
    static Role Character { get { return GamePlay.Instance.GetRole(); } }

    [Fact]
    public void RoundScoresLandingsGivesGemsAndEndsWhenACubeHits()
    {
        StartToMenu();
        Run("tap MenuWindow.OnPlayBtnClick");
        // The first landing is not perfect and scores 1; the next four are perfect and raise the
        // total by 1, 2, 2 and 3.
        JumpOnto(0, false);
        Assert.Equal("1", Score);
        string[] streak = { "2", "4", "6", "9" };
        for (int level = 1; level < 5; level++)
        {
            JumpOnto(level, true);
            Assert.Equal(streak[level - 1], Score);
        }
        // After four perfect landings, between three and five perfect effects may still be live.
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<PerfectEffect>().Length, 3, 5);
        Assert.NotNull(Live<PerfectStar>());
        Assert.Equal(0, UserData.GetMoney());
        // There are no gems yet; the fifth perfect landing lifts the score from 9 to 12 and gives
        // the first gem, with the character now at height 6.
        JumpOnto(5, true);
        Assert.Equal("12", Score);
        Assert.Equal(1, UserData.GetMoney());
        Assert.Equal(6f, Character.transform.localPosition.y);
        Assert.Contains(SoundMgr.Instance.landClip, AudioSource.played);
        Assert.Contains(SoundMgr.Instance.perfectClip, AudioSource.played);

        // The round then ends on its own; the camera has followed to height 6, and 12 is stored as
        // the highest score.
        WaitUntil(() => Menu.resultRoot.gameObject.activeSelf);
        Assert.Equal(6f, GamePlay.Instance.cameraMover.transform.localPosition.y);
        Assert.Equal(12, UserData.GetHighestScore());
    }

    [Fact]
    public void JumpTooEarlyFallsBackAndOnlyOneJumpAtATime()
    {
        StartToMenu();
        // The second jump tap comes 0.1 s after the first, while the character is still in the
        // air.
        Run("tap MenuWindow.OnPlayBtnClick", "wait 0.1", "tap MenuWindow.OnJumpBtnTouchDown", "wait 0.1", "tap MenuWindow.OnJumpBtnTouchDown");
        float top = 0;
        // Samples the height every 0.02 s for 0.6 s; a peak between 1.1 and 1.3 shows a single
        // jump, and ending at 0 with no score shows that nothing was landed on.
        for (int i = 0; i < 30; i++)
        {
            Run("wait 0.02");
            top = System.Math.Max(top, Character.transform.localPosition.y);
        }
        Assert.InRange(top, 1.1f, 1.3f);
        Assert.Equal(0f, Character.transform.localPosition.y);
        Assert.Equal("", Score);
    }

    [Fact]
    public void ReviveByAdGoesOnWithTimeRunningAndTheNextResultOffersItAgain()
    {
        StartToMenu();
        Run("tap MenuWindow.OnPlayBtnClick");
        JumpOnto(0, true);
        WaitUntil(() => Menu.resultRoot.gameObject.activeSelf);
        Run("key Escape", "tap MenuWindow.OnReviveByAdsBtnClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Menu.resultRoot.gameObject.activeSelf);
        // After reviving, time runs at normal speed, the result screen is hidden, one cube is left
        // at height 0 and the character stands at height 1.
        Assert.Equal(new[] { 0f }, UnityEngine.Object.FindObjectsOfType<CubeObj>().Select(c => c.transform.localPosition.y));
        Assert.Equal(1f, Character.transform.localPosition.y);

        JumpOnto(1, true);
        // A perfect landing after reviving makes the score 3, and the next result screen still
        // offers revive by ad.
        Assert.Equal("3", Score);
        WaitUntil(() => Menu.resultRoot.gameObject.activeSelf);
        Assert.True(Menu.reviveByAdBtn.activeSelf);
    }

    [Fact]
    public void ReviveByPaymentNeedsThePaidAnswer()
    {
        StartToMenu();
        PlayUntilHit();
        // The first payment tap leaves the result screen up; after AndroidJavaObject.answer is set
        // to "0", the same tap revives and shows the jump button.
        Run("key Escape", "tap MenuWindow.OnReviveByMoneyBtnClick");
        Assert.True(Menu.resultRoot.gameObject.activeSelf);
        AndroidJavaObject.answer = "0";
        Run("tap MenuWindow.OnReviveByMoneyBtnClick");
        Assert.False(Menu.resultRoot.gameObject.activeSelf);
        Assert.True(Menu.jumpBtn.activeInHierarchy);
    }

    [Fact]
    public void SkipGoesBackToTheMenuWithANewRandomCharacterAndTheGiftBag()
    {
        // Character 4 is made owned besides 0 and random choice is on, so skipping is expected to
        // switch to 4, whose role is named Role5, and to return to a menu without cubes that opens
        // the gift bag.
        UserData.SetCharState(4, false);
        UserData.SetRandomChar(true);
        StartToMenu();
        PlayUntilHit();
        Run("key Escape", "tap MenuWindow.OnSkipBtnClick", "wait 0.5");
        Assert.False(Menu.skipBtn.activeSelf);
        Assert.True(Menu.playBtn.activeSelf && Menu.skinBtn.activeSelf);
        Assert.Equal(4, UserData.GetCurrentSelectedCharID());
        Assert.Equal("Role5", Character.name);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<CubeObj>());
        Assert.NotNull(Live<GiftBagWindow>());
    }

    [Fact]
    public void AfterTwentySecondsALandingOffersTheGiftBagAndPausesUntilItCloses()
    {
        StartToMenu();
        Run("tap MenuWindow.OnPlayBtnClick");
        // Jumps perfectly level after level until the gift bag appears; time then stays frozen at
        // scale 0 until Escape closes it.
        for (int level = 0; Live<GiftBagWindow>() == null; level++) JumpOnto(level, true);
        Assert.Equal(0f, Time.timeScale);
        Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AfterThreeClaimedGiftBagsAndAdsOffTheRoundGoesOn()
    {
        // With three bags already claimed and ads off, 22 seconds of game time pass with no bag
        // and no pause.
        UserData.SetGiftBagCount(3);
        UserData.SetAdsState(false);
        StartToMenu();
        Run("tap MenuWindow.OnPlayBtnClick");
        float start = Time.time;
        for (int level = 0; Time.time - start < 22; level++) JumpOnto(level, true);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Live<GiftBagWindow>());
    }

    [Fact]
    public void GemsReceivedDuringTheRoundAreKeptAtTheNextTenthPoint()
    {
        StartToMenu();
        Run("tap MenuWindow.OnPlayBtnClick");
        for (int level = 0; level < 4; level++) JumpOnto(level, true);
        // 50 gems are added mid-round; once the score reaches 11 the total is 51, so the added
        // gems are kept along with one more earned.
        UserData.AddMoney(50);
        for (int level = 4; Score != "11"; level++) JumpOnto(level, true);
        Assert.Equal(51, UserData.GetMoney());
    }
}
