/*
 * Splash window that leads into the main menu. Show fades the notice in over one second. OnShow
 * waits two seconds and then calls Close. Close fades the notice out over one second, closes the
 * window and runs StartGame. StartGame opens the menu, then the daily bonus if it is due, then the
 * gift bag or ads.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using Uween;

public class LoadingWindow : UIWindow
{
    public static LoadingWindow Instance = null;
    public UIWidget noticeRoot;
    private bool isClosing = false;
    public static LoadingWindow Show()
    {
        Instance = uiRoot.root.showWindow<LoadingWindow>("LoadingWindow");
        Instance.noticeRoot.GetComponent<UIWidget>().alpha = 0.0f;
        TweenA.Add(Instance.noticeRoot.gameObject, 1.0f, 1.0f);

        return Instance;
    }

    //关闭Loading
    public static void Close()
    {
        // isClosing stops a second Close from starting another fade while one is running.
        if (Instance != null && !Instance.isClosing)
        {
            Instance.isClosing = true;
            TweenA.Add(Instance.noticeRoot.gameObject, 1.0f, 0.0f).Then(() =>
                {
                    // Instance is cleared only once the fade has finished, since the fade callback
                    // still uses it.
                    Instance.isClosing = false;
                    uiRoot.root.closeWindow<LoadingWindow>(Instance);
                    Instance = null;

                    StartGame();
                });
        }
    }

    public static void StartGame()
    {
        MenuWindow.Show();

        // The daily bonus appears only when the last login was on a different day from this login
        // and fewer than 7 bonuses have been claimed. Its callback continues with the gift or ads
        // step, so both paths reach it.
        if (!UserData.IsSameToday(UserData.GetLastLoginTime(), AppMain.Instance.LoginTime) && UserData.GetBonusCount() < 7)
        {
            DailyBonusWindow.Show(delegate() { ShowGiftBagWindowOrAds(); });
        }
        else
        {
            ShowGiftBagWindowOrAds();
        }
    }

    public static void ShowGiftBagWindowOrAds()
    {
        //礼包不显示但广告要显示
        if (AdsMgr.showGift)
        {
            // Accepting the gift adds 50 money and refreshes the menu display.
            GiftBagWindow.Show(delegate()
            {
                UserData.AddMoney(50);
                MenuWindow.Instance.WaitAndShowMoney();
                MenuWindow.Instance.ShowGemEffect();

                SoundMgr.Instance.PlayRewardSound();
            }, null);
        }
        else if (UserData.HasAds())
        {
            AdsMgr.Instance.ShowFullScreenAds();
        }
    }

    public override void OnShow()
    {
        EnterAnim(null);

        // The coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("WaitAndChangeToMenu");
    }

    public override void OnClose()
    {
    }

    public IEnumerator WaitAndChangeToMenu()
    {

        yield return new WaitForSeconds(2);

        Close();
    }

}
