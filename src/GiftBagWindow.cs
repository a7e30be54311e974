/*
 * Shows a gift bag popup through one static instance, which holds optional receive and close
 * callbacks. Its receive button calls Gift_OnClick on the current Android activity, and a "0"
 * passed to Gift_CallBack closes the popup and then runs the receive callback.
 */
using UnityEngine;

public class GiftBagWindow : UIWindow {
	private static GiftBagWindow Instance = null;
	event uiTools.Callback receiveFunc;
	event uiTools.Callback closeFunc;
	public UnityEngine.GameObject spBg;
	public UIButton btnReceive;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GiftBagWindow Show(uiTools.Callback receiveFunc = null, uiTools.Callback closeFunc = null)
	{
		// If the popup is already open, the existing instance is returned and the new callbacks
		// are ignored.
		if(Instance == null)
		{
			Instance = uiRoot.root.createInstance< GiftBagWindow >("GiftBagWindow");
			Instance.receiveFunc = receiveFunc;
			Instance.closeFunc = closeFunc;
			uiRoot.root.showChildWindow< GiftBagWindow > (Instance);
			Instance.GetComponent<UIPanel>().depth = 4;
		}
		return Instance;
	}

	public void Close()
	{
		uiRoot.root.closeWindow<GiftBagWindow>(this);
		if (GiftBagWindow.Instance.closeFunc != null)
		{
			GiftBagWindow.Instance.closeFunc ();
		}
		// Clearing Instance lets the next Show create a fresh popup.
		Instance = null;
	}

	void Gift_CallBack(string num)
	{
		if (num == "0")
		{
			// Close runs first, so the close callback fires before the receive callback.
			Close();
			if(receiveFunc != null)
			{
				receiveFunc();
			}
		}
	}

	public override void OnShow()
	{
		btnReceive.onClick.Add(new EventDelegate(delegate() {
			// The using blocks dispose the Java class and activity references after the call.
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject cur = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					cur.Call ("Gift_OnClick");
				}
			}
		}));

		BackKeyManager.registerBackEvent (delegate() {
			Close();
		});
		EnterAnim ();
	}

	public override void OnClose()
	{
		BackKeyManager.unregisterBackEvent ();
	}
}
