/*
 * Shows a daily login reward window through one static instance, which Show sets along with a
 * callback that runs once the fade-out close finishes. Opening the window refreshes the seven
 * bonus items from the saved claim count and last login time, and ties the back key to Close.
 * Claiming a bonus grants the reward for the current count, stores the count plus one and the
 * login time, then refreshes the items again.
 */
using UnityEngine;
using DG.Tweening;
using Uween;

public class DailyBonusWindow : UIWindow {
	public static DailyBonusWindow Instance = null;
	public BonusItem[] items;
	private System.Action afterCb;
	/// <summary>
	/// Stops a second fade from starting while one is already running.
	/// </summary>
	private bool isClosing = false;
	private int canGetDayId = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static DailyBonusWindow Show(System.Action afterCb)
	{
		Instance = uiRoot.root.showChildWindow<DailyBonusWindow>("DailyBonusWindow");
		Instance.gameObject.GetComponent<UIPanel>().depth = 6;
		Instance.afterCb = afterCb;

		return Instance;
	}

	public static void Close()
	{
		if (Instance != null && !Instance.isClosing)
		{
			Instance.isClosing = true;
			// Fades alpha to 0 over 0.3 seconds; the callback then runs while Instance is still
			// set, and Instance is cleared last.
			TweenA.Add(Instance.gameObject, 0.3f, 0f).Then( () => {
				Instance.isClosing = false;
				uiRoot.root.closeWindow<DailyBonusWindow>(Instance);
				if (Instance.afterCb != null) {
					Instance.afterCb();
				}
				Instance = null;
			});
		}
	}

	public override void OnShow()
	{
		FlushBounsBehaviour();

		BackKeyManager.registerBackEvent(delegate() {
			Close();
		});
		EnterAnim();
	}
	public override void OnClose()
	{
		BackKeyManager.unregisterBackEvent();
	}
	public void OnClickGetBtn()
	{
		int cnt = UserData.GetBonusCount();
		bool isSameDay = UserData.IsSameToday(UserData.GetLastLoginTime(), AppMain.Instance.LoginTime);
		// A claim needs a stored last login that is not on the same day as this session's login
		// time, and fewer than seven claims; for example, with cnt 3 on a new day, case 3 adds 50
		// money and the count becomes 4.
		if (!isSameDay && cnt<7)
		{
			switch(cnt)
			{
			case 0:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				break;
			case 1:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				break;
			case 2:
				int charId = UserData.GetRandomNotOwnCharID();
				UserData.SetCharState(charId, false);
				break;
			case 3:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				break;
			case 4:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				break;
			case 5:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				break;
			case 6:
				UserData.AddMoney(50);
				MenuWindow.Instance.ShowMoney(false);
				SoundMgr.Instance.PlayRewardSound();
				int themeId = UserData.GetRandomNotOwnThemeID();
				UserData.SetThemeState(themeId, false);
				break;
			}

			UserData.SetBounsCount(cnt+1);
			// Storing this session's login time makes isSameDay true afterwards, so a second click
			// on the same day grants nothing.
			UserData.SetLastLoginTime(AppMain.Instance.LoginTime);
		}
		FlushBounsBehaviour();
	}
	public void FlushBounsBehaviour()
	{
		int cnt = UserData.GetBonusCount();
		bool isSameDay = UserData.IsSameToday(UserData.GetLastLoginTime(), AppMain.Instance.LoginTime);
		// The first cnt items show as claimed and the rest as unavailable; items must hold at
		// least seven entries.
		for(int i=0; i<cnt && i<7; ++i)
		{
			items[i].SetState(BonusState.Already);
		}
		for(int i=cnt; i<7; ++i)
		{
			items[i].SetState(BonusState.Cannot);
		}
		// Only items[cnt] becomes claimable; with cnt 7 every item stays claimed and none is
		// Normal.
		if (!isSameDay && cnt<7)
		{
			items[cnt].SetState(BonusState.Normal);
		}
	}
	public void OnBackBtnDown(){
		Close();
	}
}
