/*
 * Keeps a static handle to the active instance and routes ad requests. On start it calls
 * Hei_OnClick on the current Android activity. String callbacks set the showGift flag or finish a
 * full-screen ad. ShowFullScreenAds stores a close callback and runs the close path at once.
 * RemoveAds clears the stored ads state and calls the hide methods, which only log.
 */
using UnityEngine;

public class AdsMgr : MonoBehaviour 
{
    public static AdsMgr Instance = null;

    public static bool showGift = false;

    System.Action closeCb = null;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only the exact string "0" turns showGift off; every other value turns it on.
    /// </summary>
    void Hei_CallBack(string num)
    {
        print("num===="+num);
        if (num == "0"){
            showGift = false;
        }
        else
        {
            showGift = true;
        }         
    }
    
    void Start () 
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call ("Hei_OnClick");
            }

        }
    }
    
	void Update () 
    {
	
	}

    public void RemoveAds()
    {
        Debug.Log("RemoveAds");

        UserData.SetAdsState(false);
        HideBanner();
        HideFullScreenAds();
    }

    void OnReviveByAds_CallBack(string num)
    {
        if (num == "0")
        {
            OnFullScreenAdsClose();
        }
    }

    public void ShowFullScreenAds(System.Action closeCb = null)
    {
        this.closeCb = closeCb;
 
        OnFullScreenAdsClose();
    }
    public void OnFullScreenAdsClose()
    {
        if (closeCb != null)
        {
            // Once the ad has closed, time runs again before the callback runs.
            Time.timeScale = 1;
            closeCb();
        }
    }
    public void HideFullScreenAds()
    {
        Debug.Log("HideFullScreenAds");
    }

    public void ShowBanner()
    {
        Debug.Log("ShowBanner");
    }

    public void HideBanner()
    {
        Debug.Log("HideBanner");
    }
}
