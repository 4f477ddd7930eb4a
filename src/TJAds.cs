using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 广告API
/// </summary>
public static class TJAds
{
    /// <summary>
    /// Wraps the shared advert Param so callers get a typed CallbackInfo and the TJAds.Place enum
    /// instead of the shared types.
    /// </summary>
    public class Param : VELMENEX.ADS.Param
    {
        public new CallbackInfo cbi
        {
            get
            {
                // Any callback object of another type, or none at all, is replaced by a fresh
                // CallbackInfo on first read, so cbi is never null from here.
                if (!(base.cbi is CallbackInfo))
                {
                    base.cbi = new CallbackInfo();
                }

                return base.cbi as CallbackInfo;
            }
        }
        /// <summary>
        /// 广告位置
        /// </summary>
        public new Place place { set { base.place = (VELMENEX.ADS.Place)value; } }
    }

    /// <summary>
    /// 显示横幅
    /// </summary>
    public static void ShowBanner()
    {
        // 81 is BOTTOM (80) | 1, which has no name in Place; it is cast straight through, so the
        // native side receives 81.
        ShowBanner(new Param { place = (Place)81 });
    }

    /// <summary>
    /// 显示横幅
    /// </summary>
    /// <param name="param"></param>
    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        VELMENEX.ADS.Api.ShowBanner(param);
    }

    /// <summary>
    /// 移除横幅
    /// </summary>
    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }

    /// <summary>
    /// 移除横幅
    /// </summary>
    /// <param name="param"></param>
    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        VELMENEX.ADS.Api.RemoveBanner(param);
    }

    /// <summary>
    /// 普通广告是否可用
    /// </summary>
    /// <returns></returns>
    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }

    /// <summary>
    /// 普通广告是否可用
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static bool NormalReady(Param param)
    {
        return VELMENEX.ADS.Api.NormalReady(param);
    }

    /// <summary>
    /// 显示普通广告
    /// </summary>
    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }

    /// <summary>
    /// 显示普通广告
    /// </summary>
    /// <param name="param"></param>
    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        VELMENEX.ADS.Api.ShowNormal(param);
    }

    /// <summary>
    /// 激励视频是否可用
    /// </summary>
    /// <returns></returns>
    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }

    /// <summary>
    /// 激励视频是否可用
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static bool RewardReady(Param param)
    {
        return VELMENEX.ADS.Api.RewardReady(param);
    }

    /// <summary>
    /// 显示激励视频
    /// </summary>
    public static void ShowReward()
    {
        ShowReward(new Param());
    }

    /// <summary>
    /// 显示激励视频
    /// </summary>
    /// <param name="param"></param>
    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        VELMENEX.ADS.Api.ShowReward(param);
    }

    public static List<Tag> tags
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    // Only Android asks native code for tags; the JSON string is expected to hold
                    // a list of Tag names or numbers.
                    string tags = javaClass.CallStatic<string>("ADTags", new object[0]);
                    Debug.Log("ADTags = " + tags);
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Tag>>(tags);
            }
            // Other platforms always get an empty list, never null.
            return new List<Tag>();
        }
    }

    public static bool freeAd
    {
        get
        {
            // With no stored value the flag reads as true; it is stored as text, so it must stay a
            // string that bool.Parse accepts.
            return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString));
        }
        set
        {
            PlayerPrefs.SetString("TJAds.freeAd", value.ToString());
        }
    }

    /// <summary>
    /// Values match the bit-style gravity numbers sent to native code, for example BOTTOM 80 =
    /// 0x50.
    /// </summary>
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
        游戏界面 = BOTTOM
    }

    public enum Tag
    {
        none = 0,
        channel = 1,
        gdt = 2,
        ttad = 3
    }
}
