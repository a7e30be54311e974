/*
 * Drives the main in-game UI as one window with three sections: the menu (title, high score, play,
 * skin, shop and sound buttons), the in-game HUD (score, jump button, money) and a result panel
 * with revive and skip options. Each Show/Hide pair sets or clears an isShow flag, and every
 * button handler checks the flag for its section, so input in an inactive section is ignored.
 * Section changes call into GamePlay.Instance to start, revive and reset a run, and hand off to
 * SkinWindow and ShopWindow after the menu's hide tweens. Revive, exit and purchase flows go
 * through AdsMgr or the Android activity. The static Instance is set by Show and cleared when
 * Close's fade finishes; the other windows call back into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Uween;

public class MenuWindow : UIWindow
{
    /// <summary>
    /// Set by Show and cleared only at the end of Close's fade; ShopWindow and SkinWindow call
    /// ShowMenu and ShowMoneyUI on it when they close, so it must still be set at that point.
    /// </summary>
    public static MenuWindow Instance = null;

    //root
    public UIWidget menuRoot;
    public UIWidget gameRoot;
    public UIWidget resultRoot;

    //Toast
    public GameObject toastRoot;
    public UILabel toast;

    //sound
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;

    //menu
    [Space(20)]
    public GameObject title;
    public GameObject highScore;
    public GameObject playBtn;
    public GameObject skinBtn;
    public GameObject shopBtn;
    public GameObject soundBtn;

    public UILabel highScoreLabel;
    [Space(20)]
    public UISprite playBtnSprite;
    public UISprite skinBtnSprite;
    public UISprite shopBtnSprite;

    //game
    [Space(40)]
    public GameObject score;
    public GameObject jumpBtn;

    public GameObject moneyRoot;
    public MoneyBehaviour moneyBehaviour;
    public UISprite gameGemSprite;
    [Space(20)]
    public UILabel scoreLabel;

    //result
    [Space(40)]
    public GameObject onceAgain;
    public GameObject skipBtn;
    public GameObject reviveBtn;
    public GameObject reviveByAdBtn;
    public GameObject reviveByMoneyBtn;
    public UISprite heartSprite;
    [Space(20)]
    public ReviveBehaviour reviveBehaviour;
    private float waitTime = 5f;
    public GemEffect gemTemp;

    /// <summary>
    /// Each flag is set at the end of its Show method and cleared at once by its Hide method, not
    /// when the hide tween ends, so buttons stop responding as soon as a hide animation starts.
    /// </summary>
    private bool isShowMenu = false;
    private bool isShowGame = false;
    private bool isShowResult = false;
    /// <summary>
    /// Blocks Close from starting a second fade while one is already running.
    /// </summary>
    private bool isClosing = false;
    /// <summary>
    /// Handle of the running toast coroutine, kept so a new toast can stop the old one first.
    /// </summary>
    private Coroutine coroutine;

    private float alreadyWaitTime = 0f;
    private Coroutine reviveCoroutine;

    void Start()
    {
        
    }

	void Update()
	{
        if (Input.GetKeyDown(KeyCode.P))
		{
            
        }
		else if (Input.GetKeyDown(KeyCode.R))
		{
            // The R key resumes GamePlay straight from Update, whichever section is showing.
            GamePlay.Instance.Resume();
        }
    }

    public static MenuWindow Show()
    {
        // Stores the window returned by uiRoot so static callers and other windows can reach it
        // through Instance.
        Instance = uiRoot.root.showWindow<MenuWindow>("MenuWindow");
        return Instance;
    }

    public void ShowMenu()
    {
		// Each element is activated, collapsed and tweened back to full scale with EaseOutBack.
		// The title and high score collapse only horizontally to (0,1,1), while the buttons
		// collapse fully to zero. Delays of 0.05 to 0.1 s stagger their entrance.
		title.SetActive(true);
        title.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(title.gameObject, 0.1f, Vector3.one).EaseOutBack();

        // Read again on every show so a high score saved during the last run appears.
        highScoreLabel.text = string.Empty + UserData.GetHighestScore();
        highScore.SetActive(true);
        highScore.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(highScore.gameObject, 0.1f, Vector3.one).Delay(0.05f).EaseOutBack();

        playBtn.SetActive(true);
        playBtn.transform.localScale = Vector3.zero;
        TweenSXYZ.Add(playBtn.gameObject, 0.2f, Vector3.one).EaseOutBack();
        skinBtn.SetActive(true);
        skinBtn.transform.localScale = Vector3.zero;
        TweenSXYZ.Add(skinBtn.gameObject, 0.2f, Vector3.one).Delay(0.1f).EaseOutBack();

        shopBtn.SetActive(true);
        shopBtn.transform.localScale = Vector3.zero;
        TweenSXYZ.Add(shopBtn.gameObject, 0.2f, Vector3.one).Delay(0.1f).EaseOutBack();

        soundBtn.SetActive(true);
        soundBtn.transform.localScale = Vector3.zero;
        TweenSXYZ.Add(soundBtn.gameObject, 0.2f, Vector3.one).Delay(0.1f).EaseOutBack();

        ShowMoney(true);
        // Set before the tweens finish, so the menu buttons respond while still growing.
        isShowMenu = true;
    }

	public void HideMenu()
	{
        // Reverses ShowMenu over 0.2 s with EaseInBack. Each element is deactivated only in its
        // tween's Then callback, so it stays visible while it shrinks.
        TweenSXYZ.Add(title, 0.2f, new Vector3(0, 1, 1)).EaseInBack().Then(() => {
            title.SetActive(false);
        });

        TweenSXYZ.Add(highScore, 0.2f, new Vector3(0, 1, 1)).EaseInBack().Then(() =>
        {
            highScore.SetActive(false);
        });

		TweenSXYZ.Add(playBtn, 0.2f, Vector3.zero).EaseInBack().Then(() => {
            playBtn.SetActive(false);
        });
		TweenSXYZ.Add(skinBtn, 0.2f, Vector3.zero).EaseInBack().Then(() => {
            skinBtn.SetActive(false);
        });
        TweenSXYZ.Add(shopBtn, 0.2f, Vector3.zero).EaseInBack().Then(() => {
            shopBtn.SetActive(false);
        });

        TweenSXYZ.Add(soundBtn, 0.2f, Vector3.zero).EaseInBack().Then(() => {
            soundBtn.SetActive(false);
        });

        isShowMenu = false;
    }

    public void ShowGame()
    {
        ShowMoney(true);

        gameRoot.gameObject.SetActive(true);

		// Alpha is reset to 0 first so the 0.3 s fade always starts from transparent, even if the
		// root was left at 1.
		gameRoot.alpha = 0;
		TweenA.Add(gameRoot.gameObject, 0.3f, 1f);

        isShowGame = true;
    }

    public void HideGame()
	{
        // The game root is deactivated only after the fade reaches 0; the flag below is cleared
        // immediately, so the jump button stops working at once.
        TweenA.Add(gameRoot.gameObject, 0.3f, 0f).Then(() =>
        {
            gameRoot.gameObject.SetActive(false);
        });

        isShowGame = false;
    }

    public void ShowResult()
	{
        // The elements enter in stages: onceAgain with no delay, reviveBtn after 0.1 s, and the
        // ad, money and skip buttons after 0.2 s.
        resultRoot.gameObject.SetActive(true);
        //show!!
		onceAgain.SetActive(true);
        onceAgain.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(onceAgain.gameObject, 0.2f, Vector3.one).EaseOutBack();

        reviveBtn.SetActive(true);
        reviveBtn.transform.localScale = new Vector3(0, 0, 0);
        TweenSXYZ.Add(reviveBtn.gameObject, 0.2f, Vector3.one).Delay(0.1f).EaseOutBack();

        reviveByAdBtn.SetActive(true);
        reviveByAdBtn.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(reviveByAdBtn.gameObject, 0.2f, Vector3.one).Delay(0.2f).EaseOutBack();

        reviveByMoneyBtn.SetActive(true);
        reviveByMoneyBtn.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(reviveByMoneyBtn.gameObject, 0.2f, Vector3.one).Delay(0.2f).EaseOutBack();

        skipBtn.SetActive(true);
        skipBtn.transform.localScale = new Vector3(0, 1, 1);
        TweenSXYZ.Add(skipBtn.gameObject, 0.2f, Vector3.one).Delay(0.2f).EaseOutBack();

        // Resets the revive indicator to 1 every time the result panel opens.
        reviveBehaviour.SetPercent(1f);

        isShowResult = true;
    }

	public void HideResult()
	{
        // Hides everything at once with no tween. The TweenScale component on reviveBtn is
        // disabled before the button is deactivated.
        resultRoot.gameObject.SetActive(false);
        onceAgain.SetActive(false);
        reviveBtn.GetComponent<TweenScale>().enabled = false;
        reviveBtn.SetActive(false);
        reviveByAdBtn.SetActive(false);
        reviveByMoneyBtn.SetActive(false);
        skipBtn.SetActive(false);

        isShowResult = false;
    }

    //close!!
    public static void Close()
    {
        // Does nothing when no window is open or a fade is already running. Otherwise it fades the
        // whole window to alpha 0 over 0.3 s, then closes it through uiRoot and clears Instance.
        if (Instance != null && !Instance.isClosing)
        {
			Instance.isClosing = true;
            TweenA.Add(Instance.gameObject, 0.3f, 0f).Then(() => {
                Instance.isClosing = false;
                uiRoot.root.closeWindow<MenuWindow>(Instance);
                Instance = null;
            });
        }

    }

    //callback
    public override void OnShow()
    {
        // Applies the theme colour and sound state before ShowMenu animates the menu in, then
        // registers the back key to go to the exit flow.
        Color color = UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID());
        SetThemeColor(color);

        UpdateSoundBehaviour();

        ShowMenu();

		BackKeyManager.registerBackEvent(delegate
        {
            OnExitGame();
        });

        EnterAnim(null, 0.3f);
    }

    public void OnExitGame()
    {
        // There are three exit paths: show the gift bag when AdsMgr.showGift is set; otherwise
        // play a full-screen ad and quit in its callback if the user has ads; otherwise quit
        // immediately.
        if (AdsMgr.showGift)
		{
            ShowGitfBagWhenClose();
        }
		else
        {
            if (UserData.HasAds())
			{
                AdsMgr.Instance.ShowFullScreenAds(delegate
                {
                    Application.Quit();
                });
            }
			else
            {
                Application.Quit();
            }
        }
    }

    public void ShowGitfBagWhenClose()
    {
        // The first delegate grants 50 gems (120 becomes 170), plays the gem burst and animates
        // the counter after 0.5 s, so the gems fly before the number changes. The second delegate
        // quits the application.
        GiftBagWindow.Show(delegate
        {
            int money = UserData.GetMoney();
            money += 50;
            UserData.SetMoney(money);

            ShowGemEffect();
            WaitAndShowMoney();
        }, delegate
        {
            Application.Quit();
        });
    }

    public override void OnClose()
    {
		// Removes the back-key handler that OnShow registered.
		BackKeyManager.unregisterBackEvent();
    }

    public void ShowNoPaySdk()
	{
        // The previous toast is stopped so the newest message replaces it. Starting by name still
        // returns a Coroutine handle that StopCoroutine accepts.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        coroutine = StartCoroutine("ShowToast", "支付渠道不可用");
    }

    public void ShowNoVideoAd()
	{
		if (coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}

		coroutine = StartCoroutine("ShowToast", "视频广告不可用");
    }

    public void ShowNotEnoughMoney()
	{
		if (coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}

		coroutine = StartCoroutine("ShowToast", "钻石数量不足");
    }

    /// <summary>
    /// Fades in over 1 s and waits 3 s from the start of that fade, then fades out over 1 s and
    /// deactivates the root. If a newer toast stops this one during the wait, the fade-out never
    /// runs; the new toast reuses the same root and label.
    /// </summary>
    public IEnumerator ShowToast(string text)
    {
        toast.text = text;
        toastRoot.SetActive(true);
        TweenA.Add(toastRoot, 1f, 1.0f);
        yield return new WaitForSeconds(3f);
        TweenA.Add(toastRoot, 1f, 0f).Then(() => {
            toastRoot.SetActive(false);
        });
    }


    public void SetThemeColor(Color color)
    {
        // Tints the accent sprites of all three sections with the selected theme colour.
        playBtnSprite.color = color;
        skinBtnSprite.color = color;
        heartSprite.color = color;
        shopBtnSprite.color = color;
        gameGemSprite.color = color;
    }


    public void OnPlayBtnClick()
    {
        if (!isShowMenu)
		{
            return;
        }

        // GameStart runs before the menu hides and the HUD fades in.
        GamePlay.Instance.GameStart();
        HideMenu();
        ShowGame();
    }

    public void OnSkinBtnClick()
    {
        if (!isShowMenu)
        {
            return;
        }

        // Hides the menu and money, then opens SkinWindow after a 0.2 s wait that matches
        // HideMenu's tween length. SkinWindow.Close restores both.
        HideMenu();
        HideMoneyUI();
        StartCoroutine("WaitAndShowSkinWindow");
    }

    public void OnShopBtnClick()
    {
		if (!isShowMenu)
		{
			return;
		}

        HideMenu();
        HideMoneyUI();
        StartCoroutine("WaitAndShowShopWindow");
    }

    public IEnumerator WaitAndShowSkinWindow()
    {
        yield return new WaitForSeconds(0.2f);

        SkinWindow.Show();
    }

	public IEnumerator WaitAndShowShopWindow()
	{
		yield return new WaitForSeconds(0.2f);

        // Passing true makes ShopWindow.Close return to this menu instead of SkinWindow.
        ShopWindow.Show(true);
	}

	public void OnJumpBtnTouchDown()
	{
		// Jump input only works while the HUD is shown.
		if (!isShowGame)
		{
			return;
		}

		GamePlay.Instance.GetRole().Jump();
	}

    public void OnReviveByAdsBtnClick()
    {
        if (!isShowResult)
        {
            return;
        }

        // Nothing changes until the ad callback runs. This path calls ShowGame before HideResult,
        // WatchAdsAndRevive uses the reverse order, and both end with Revive.
        AdsMgr.Instance.ShowFullScreenAds(delegate
        {
            ShowGame();
            HideResult();
            GamePlay.Instance.Revive();
        });
    }

    void ReviveByMoney_CallBack(string num)
	{
		// Revives only when the string is "0"; any other value leaves the result panel open.
		if (num == "0")
		{
            HideResult();
            ShowGame();
            GamePlay.Instance.Revive();
        }
	}

    public void OnReviveByMoneyBtnClick()
    {
		if (!isShowResult)
		{
			return;
		}

		// Asks the current Android activity, through JNI, to run ReviveByMoney_OnClick; the using
		// blocks release the Java references. The revive itself happens only in
		// ReviveByMoney_CallBack.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("ReviveByMoney_OnClick");
			}
		}
	}

    public void OnSkipBtnClick()
    {
        if (!isShowResult)
        {
            return;
        }

        // Returns to the menu and resets the run, then shows either the unlimited gift window or,
        // for users with ads, a full-screen ad with no callback.
        HideGame();
        HideResult();
        ShowMenu();

        GamePlay.Instance.GameReset();
        if (AdsMgr.showGift)
		{
			GamePlay.Instance.ShowGiftWindowNoLimit();
        }
		else
		{
            if (UserData.HasAds())
			{
                AdsMgr.Instance.ShowFullScreenAds(null);
            }
        }
    }

    public void ShowScore(int score)
	{
        scoreLabel.text = string.Empty + score;
    }

    public void WatchAdsAndRevive()
	{
		AdsMgr.Instance.ShowFullScreenAds(delegate
		{
			HideResult();
            ShowGame();
            GamePlay.Instance.Revive();
		});
    }

    public void ShowMoney(bool direct)
    {
		// The direct flag is passed to MoneyBehaviour.ChangeTo. Show paths pass true, and the
		// delayed reward path passes false.
		moneyBehaviour.ChangeTo(UserData.GetMoney(), direct);
    }

    public void WaitAndShowMoney()
    {
        StartCoroutine("_WaitAndShowMoney");
    }

    public IEnumerator _WaitAndShowMoney()
    {
        // The 0.5 s delay lets the gem burst from ShowGemEffect play before the counter changes.
        yield return new WaitForSeconds(0.5f);
        moneyBehaviour.ChangeTo(UserData.GetMoney(), false);
    }

    public void ShowMoneyUI()
	{
        moneyRoot.SetActive(true);
    }

    public void HideMoneyUI()
	{
        moneyRoot.SetActive(false);
    }

    public void ShowGemEffect()
	{
        Color color = UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID());

		// Spawns 25 clones of gemTemp under the same parent. Each one starts at (0,0,10), passes a
		// random point within radius 140, and ends near x 280 to 290, y 520. Each also gets a
		// random 0 to 1 value and the theme colour.
		for (int i = 0; i < 25; i++)
		{
            GameObject g = GameObject.Instantiate(gemTemp.gameObject);
            g.transform.parent = gemTemp.transform.parent;
            GemEffect gemEffect = g.GetComponent<GemEffect>();
            Vector2 offset = UnityEngine.Random.insideUnitCircle * 140f;
            gemEffect.Play(Vector3.forward * 10f, new Vector3(offset.x, offset.y, 10), new Vector3(UnityEngine.Random.Range(280f, 290f), 520, 10f), UnityEngine.Random.Range(0f, 1f), color);
        }
    }

    //btns
    public void OnSoundOnBtnDown()
    {
        Debug.Log("OnSoundOnBtnDown");

        UserData.SetSoundState(false);
        UpdateSoundBehaviour();
        SoundMgr.Instance.PlayButtonSound();
    }

	public void OnSoundOffBtnDown()
	{
        Debug.Log("OnSoundOffBtnDown");

        UserData.SetSoundState(true);
		UpdateSoundBehaviour();
		SoundMgr.Instance.PlayButtonSound();
    }

    public void UpdateSoundBehaviour()
    {
        // Keeps exactly one of the two sound buttons active, matching the stored sound state.
        if (UserData.HasSound())
		{
            soundOffBtn.SetActive(false);
            soundOnBtn.SetActive(true);
        }
		else
		{
            soundOnBtn.SetActive(false);
            soundOffBtn.SetActive(true);
        }
    }
}
