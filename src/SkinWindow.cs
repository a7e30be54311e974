/*
 * Shows the skin selection child window at panel depth 5 with two tabs: characters in
 * roleScrollView and themes in themeScrollView. Each tab handler swaps the selected button sprite,
 * the visible scroll view and the title, then refreshes an owned/total progress label. Close
 * returns to MenuWindow. CloseAndShowShop opens ShopWindow with fromMenu false, so the shop comes
 * back here. Toasts use this window's own root and replace one another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Uween;

public class SkinWindow : UIWindow
{
    /// <summary>
    /// Set by Show and cleared after either closing fade; the non-null state keeps Show from
    /// creating a second window.
    /// </summary>
    public static SkinWindow Instance = null;

    public UISprite gemSprite;
    public GameObject charBtnNormal;
    public GameObject charBtnSelected;
    public GameObject themeBtnNormal;
    public GameObject themeBtnSelected;
    //show progress
    public UILabel progressText;

    public RoleScrollView roleScrollView;
    public ThemeScrollView themeScrollView;
    public MoneyBehaviour moneyBehaviour;

    //title
    public GameObject titleRole;
    public GameObject titleTheme;

	//Toast
	public GameObject toastRoot;
	public UILabel toast;

    private bool isClosing = false;
    private Coroutine coroutine;

    void Start()
    {
        
    }

    void Update()
	{
        
    }

    public static SkinWindow Show()
    {
        // Returns the open window unchanged if one exists; otherwise it creates one and places it
        // at depth 5.
        if (Instance == null) 
        {
            Instance = uiRoot.root.createInstance<SkinWindow>("SkinWindow");
            uiRoot.root.showChildWindow<SkinWindow>(Instance);
            Instance.gameObject.GetComponent<UIPanel>().depth = 5;
        }

        return Instance;
    }

    public static void Close()
    {
        // After a 0.3 s fade it closes the window, restores the menu and money UI on
        // MenuWindow.Instance, then clears Instance. A second call during the fade is ignored.
        if (Instance != null && !Instance.isClosing)
        {
            Instance.isClosing = true;
            TweenA.Add(Instance.gameObject, 0.3f, 0f).Then(() => {
                Instance.isClosing = false;
                uiRoot.root.closeWindow<SkinWindow>(Instance);
				MenuWindow.Instance.ShowMenu();
                MenuWindow.Instance.ShowMoneyUI();
                Instance = null;
            });
        }

    }

    public static void CloseAndShowShop()
    {
		// Same fade as Close, but it opens the shop with fromMenu false, so closing the shop
		// reopens this window instead of the menu.
		if (Instance != null && !Instance.isClosing)
		{
			Instance.isClosing = true;
			TweenA.Add(Instance.gameObject, 0.3f, 0f).Then(() => {
				Instance.isClosing = false;
				uiRoot.root.closeWindow<SkinWindow>(Instance);
                ShopWindow.Show(false);
				Instance = null;
			});
		}
	}

    public override void OnShow()
    {        
        // The scroll views are initialised before the theme colour is passed to them; the
        // character tab is selected by default.
        roleScrollView.Init();
        themeScrollView.Init();

        Color color = UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID());
		SetThemeColor(color);

		ShowMoney(true);

        OnCharBtnClick();

        // The back key runs Close, which returns to the menu.
        BackKeyManager.registerBackEvent(delegate
		{
			Close();
		});

        EnterAnim(null, 0.3f);

        Instance.GetComponent<UIPanel>().alpha = 0f;
        TweenA.Add(Instance.gameObject, 0.4f, 1f);
    }

    public override void OnClose()
    {
		BackKeyManager.unregisterBackEvent();
    }

    public void OnBackBtnClick()
    {
        Close();
    }

	public void OnShopBtnClick()
	{
        CloseAndShowShop();
    }

    public void OnCharBtnClick()
    {
        // Exactly one of each normal/selected pair is active, which marks the current tab.
        charBtnNormal.SetActive(false);
        charBtnSelected.SetActive(true);
        themeBtnNormal.SetActive(true);
        themeBtnSelected.SetActive(false);
        roleScrollView.Show();
        themeScrollView.Hide();

        titleRole.SetActive(true);
        titleTheme.SetActive(false);

        UpdateCharSkinProgress();
    }

    public void OnThemeBtnClick()
    {
		charBtnNormal.SetActive(true);
		charBtnSelected.SetActive(false);
		themeBtnNormal.SetActive(false);
		themeBtnSelected.SetActive(true);
		roleScrollView.Hide();
		themeScrollView.Show();
        titleRole.SetActive(false);
        titleTheme.SetActive(true);

        UpdateThemeSkinProgress();
    }

    public void UpdateCharSkinProgress()
    {
        // Shows owned over total, for example 3 of 12 characters gives "3/12".
        progressText.text = string.Empty + UserData.GetOwnCharNum() + "/" + UserData.CharCount;
    }

	public void UpdateThemeSkinProgress()
	{
        progressText.text = string.Empty + UserData.GetOwnThemeNum() + "/" + UserData.ThemeCount;
	}

    public void SetThemeColor(Color color)
    {
        roleScrollView.SetThemeColor(color);
        themeScrollView.SetThemeColor(color);
        charBtnSelected.GetComponent<UISprite>().color = color;
        themeBtnSelected.GetComponent<UISprite>().color = color;
        gemSprite.color = color;
    }

	public void ShowMoney(bool direct)
    {
        int money = UserData.GetMoney();
        moneyBehaviour.ChangeTo(money, direct);
    }

	public void ShowNoPaySdk()
	{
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

    public void ShowUnlockSuccess()
	{
        // Like the other toast methods, it stops the running toast first so only the newest
        // message runs.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        coroutine = StartCoroutine("ShowToast", "解锁成功");
    }

	public IEnumerator ShowToast(string text)
	{
        // Same sequence as MenuWindow's toast but with a 2 s wait: a 1 s fade-in, then a 1 s
        // fade-out that deactivates the root.
        toast.text = text;
		toastRoot.SetActive(true);
        TweenA.Add(toastRoot, 1f, 1.0f);
        yield return new WaitForSeconds(2f);
		TweenA.Add(toastRoot, 1f, 0f).Then(() => {
			toastRoot.SetActive(false);
		});
    }
}
