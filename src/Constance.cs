/*
 * Static screen-size, time, ad and path settings shared across the UI. The two size getters call
 * each other: in portrait with manualWidth set, width is fixed at 640 and height is derived from
 * it; otherwise height is fixed and width is derived from it, so the recursion always ends after
 * one step.
 */
using System.Collections.Generic;
using UnityEngine;

public class Constance
{

    /// <summary>
    /// Portrait unit height; doubled, it gives a design height of 1136.
    /// </summary>
    private const float _ScreenHeightV = 568;
    private const float _ScreenHeightH = 320;
    private const float _ScreenWidthm = 320;

    public static Dictionary<string, string> emptyDic = new Dictionary<string, string>();

    public const float LoadingWindowWaitTime = 20;

    public static float getScreenWidth()
    {
        float scale = Screen.width * 1.0f / Screen.height;
        // Portrait with manualWidth keeps a fixed 640 width. In every other case width follows
        // height times aspect: a 1920x1080 landscape screen gives 640 * 1.777 ≈ 1138.
        if (scale < 1 && uiRoot.root.manualWidth)
        {
            return 640;
        }
        return getScreenHeight() * scale;
    }
    public static float getScreenHeight()
    {
        float unitHeight = _ScreenHeightH;
        float scale = Screen.width * 1.0f / Screen.height;
        // Portrait without manualWidth: 568 * 2 = 1136. Portrait with manualWidth: 640 / aspect,
        // so 1080x1920 gives 640 / 0.5625 ≈ 1138. Landscape: 320 * 2 = 640.
        if (scale < 1 && !uiRoot.root.manualWidth)
        {
            unitHeight = _ScreenHeightV;
        }
        else if (scale < 1 && uiRoot.root.manualWidth)
        {
            return getScreenWidth() / scale;
        }
        return unitHeight * 2;
        
    }



    //获取当前时间
    public static double GetCurrentTime()
    {
        System.DateTime time = System.DateTime.Now;
        // The epoch is converted to local time so that it and DateTime.Now are on the same local
        // clock before subtracting.
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        double reTime = (time - startTime).TotalSeconds;
        return reTime;
    }

    //获取当前时间转换（毫秒）
    public static double GetCurrentTimeMillsecond()
    {
        System.DateTime time = System.DateTime.Now;
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (time-startTime).TotalMilliseconds;
    }

    public const int watchAdGetCoins = 10;

    public static int fullPageShowAdCount = 5;
    public static int fullPageShowAdTime = 30;
    public static int fullPageShowAdTimeMax = 30;


    public static string adPicPath = Application.persistentDataPath + "/ads";
    public static string iconPicPath = Application.persistentDataPath + "/icons";

    /// <summary>
    /// 自身广告显示几率
    /// </summary>
    public const  float sfAdShowRate = 0.1f;

    /// <summary>
    /// Ten-entry sequence kept as a mutable static list.
    /// </summary>
    public static List<int> btnpswcheck = new List<int>()
    {
        1,2,1,2,1,
        1,2,1,2,1
    };
}
