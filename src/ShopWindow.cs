/*
 * Shows the gem shop as a child window at panel depth 8 with six purchase items. Each OnClickItemN
 * asks the Android activity to start a purchase. The matching OnClickItemN_CallBack adds a fixed
 * number of gems only when it receives "0", then animates the counter. fromMenu, recorded on the
 * first Show, decides whether Close returns to the menu or to SkinWindow.
 */
using UnityEngine;
using Uween;

public class ShopWindow : UIWindow
{
    /// <summary>
    /// Set by Show and cleared at the end of Close's fade; its non-null state also stops Show from
    /// opening a second shop.
    /// </summary>
    public static ShopWindow Instance = null;
    public MoneyBehaviour moneyBehaviour;

    public UISprite gemSprite;

    public ShopItem[] items;

    private bool isClosing = false;

    /// <summary>
    /// Chooses what Close restores: true returns to the menu, false reopens SkinWindow.
    /// </summary>
    private bool fromMenu = true;

    void Start()
    {
        
    }

    void Update()
	{
        
    }

    public static ShopWindow Show(bool fromMenu)
    {
        // When the shop is already open, the existing instance is returned and the new fromMenu
        // argument is ignored. Depth 8 draws it above SkinWindow's depth 5.
        if (Instance == null)
        {
            Instance = uiRoot.root.createInstance<ShopWindow>("ShopWindow");
            uiRoot.root.showChildWindow<ShopWindow>(Instance);
            Instance.gameObject.GetComponent<UIPanel>().depth = 8;
            Instance.fromMenu = fromMenu;
        }

        return Instance;
    }

    public static void Close()
    {
        // After the 0.3 s fade the window closes and either the menu or SkinWindow is shown.
        // Instance is cleared last because the callback still reads fromMenu through it.
        if (Instance != null && !Instance.isClosing)
        {
            Instance.isClosing = true;
            TweenA.Add(Instance.gameObject, 0.3f, 0f).Then(() => {
                Instance.isClosing = false;
                uiRoot.root.closeWindow<ShopWindow>(Instance);

				if (Instance.fromMenu)
                {
					MenuWindow.Instance.ShowMenu();
                    MenuWindow.Instance.ShowMoneyUI();
                }
                else
				{
                    SkinWindow.Show();
                }

                Instance = null;
            });
        }

    }

    public override void OnShow()
    {
        Color color = UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID());
		SetThemeColor(color);

        ShowMoney(true);

		BackKeyManager.registerBackEvent(delegate
        {
            Close();
        });

        EnterAnim(null, 0.3f);

        // After EnterAnim, the panel alpha is forced to 0 and faded to 1 over 0.4 s.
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

    public void SetThemeColor(Color color)
    {
        foreach (var item in items)
        {
            item.SetThemeColor(color);
        }

        gemSprite.color = color;
    }

    void OnClickItem1_CallBack(string num)
	{
		// Grants gems only when the string is "0". The six items grant 100, 250, 700, 1500, 3500
		// and 8000 gems, so a balance of 40 becomes 740 after item 3.
		if (num == "0")
		{
            int money = UserData.GetMoney();
            money += 100;
            UserData.SetMoney(money);
            ShowMoney(false);
        }
    }

    public void OnClickItem1()
	{
		// Asks the current Android activity to run OnClickItem1_OnClick; the gems are added only
		// in OnClickItem1_CallBack. Items 2 to 6 follow the same pattern.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem1_OnClick");
			}
		}
    }

	void OnClickItem2_CallBack(string num)
	{
		if (num == "0")
		{
			int money = UserData.GetMoney();
			money += 250;
			UserData.SetMoney(money);
            ShowMoney(false);
        }
	}

	public void OnClickItem2()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem2_OnClick");
			}
		}
	}

	void OnClickItem3_CallBack(string num)
	{
		if (num == "0")
		{
			int money = UserData.GetMoney();
			money += 700;
			UserData.SetMoney(money);
            ShowMoney(false);
        }
	}

	public void OnClickItem3()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem3_OnClick");
			}
		}
	}

	void OnClickItem4_CallBack(string num)
	{
		if (num == "0")
		{
			int money = UserData.GetMoney();
			money += 1500;
			UserData.SetMoney(money);
            ShowMoney(false);
        }
	}

	public void OnClickItem4()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem4_OnClick");
			}
		}
	}

	void OnClickItem5_CallBack(string num)
	{
		if (num == "0")
		{
			int money = UserData.GetMoney();
			money += 3500;
			UserData.SetMoney(money);
            ShowMoney(false);
        }
	}

	public void OnClickItem5()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem5_OnClick");
			}
		}
	}

	void OnClickItem6_CallBack(string num)
	{
		if (num == "0")
		{
			int money = UserData.GetMoney();
			money += 8000;
			UserData.SetMoney(money);
            ShowMoney(false);
        }
	}

	public void OnClickItem6()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("OnClickItem6_OnClick");
			}
		}
	}

	public void ShowMoney(bool direct)
	{
        // Reads the stored balance fresh each time; OnShow passes true and the purchase callbacks
        // pass false.
        int money = UserData.GetMoney();
        moneyBehaviour.ChangeTo(money, direct);
    }
}
