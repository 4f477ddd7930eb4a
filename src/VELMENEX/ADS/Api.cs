/*
 * Sends ad requests to native code: each call serializes its Param to JSON and calls the
 * same-named static method on the Android Java class or, with a trailing colon, on the iOS Swift
 * class. Other platforms get a local fallback in which readiness checks are random and showing an
 * ad runs the matching callbacks at once, while banner calls do nothing.
 */
using System;
using UnityEngine;

namespace VELMENEX.ADS
{
    public class Api
    {
        /// <summary>
        /// Args is the exact JSON shape the native side receives; its true defaults are overwritten
        /// by Param2Json, the only place it is built.
        /// </summary>
        private class Args
        {
            public string cbi;
            public string id;
            public int place;
            public bool extraAd = true;
            public bool template = true;
            public bool video = true;
        }

        /// <summary>
        /// 参数转JSON
        /// </summary>
        /// <param name="param"></param>
        private static string Param2Json(Param param)
        {
            // The callback object is registered through CallbackManager.Set and only the string it
            // returns travels in the JSON; Set runs once per serialization. place is sent as its
            // integer value, e.g. the parameterless TJAds.ShowBanner sends 81.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new Args { cbi = CallbackManager.Set( param.cbi), id = param.id, place = (int)param.place, extraAd = param.extraAd, template = param.template, video = param.video });
        }

        public static void ShowBanner(Param param)
        {
            Debug.Log("ADS.ShowBanner");
            // With no default case, editor and desktop builds skip banner calls entirely.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    javaClass.CallStatic("ShowBanner", Param2Json(param));
                    break;

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    // SwiftClass prepends "test." to the class name, so the iOS target is
                    // test.TJ_ADS_ExApi; the trailing colon is the Objective-C selector form for
                    // one argument.
                    swiftClass.CallStatic("ShowBanner:", Param2Json(param));
                    break;
            }
        }

        public static void RemoveBanner(Param param)
        {
            Debug.Log("ADS.RemoveBanner");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    javaClass.CallStatic("RemoveBanner", Param2Json(param));
                    break;

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    swiftClass.CallStatic("RemoveBanner:", Param2Json(param));
                    break;
            }
        }

        public static bool NormalReady(Param param)
        {
            Debug.Log("ADS.NormalReady");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    return javaClass.CallStatic<bool>("NormalReady", Param2Json(param));

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    return swiftClass.CallStatic<bool>("NormalReady:", Param2Json(param));

                default:
                    // Integer Range(0, 2) excludes 2, so off-device the answer is a coin flip: 0
                    // gives false, 1 gives true.
                    return UnityEngine.Random.Range(0, 2) > 0;
            }
        }

        public static void ShowNormal(Param param)
        {
            Debug.Log("ADS.ShowNormal");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    javaClass.CallStatic("ShowNormal", Param2Json(param));
                    break;

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    swiftClass.CallStatic("ShowNormal:", Param2Json(param));
                    break;

                default:
                    // Without native code the ad counts as shown and closed at once, so Close
                    // handlers run synchronously inside this call.
                    param.cbi.Run( EventType.Close);
                    break;
            }
        }

        public static bool RewardReady(Param param)
        {
            Debug.Log("ADS.RewardReady");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    return javaClass.CallStatic<bool>("RewardReady", Param2Json(param));

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    return swiftClass.CallStatic<bool>("RewardReady:", Param2Json(param));

                default:
                    return UnityEngine.Random.Range(0,2)>0;
            }
        }

        public static void ShowReward(Param param)
        {
            Debug.Log("ADS.ShowReward");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                    javaClass.CallStatic("ShowReward", Param2Json(param));
                    break;

                case RuntimePlatform.IPhonePlayer:
                    VELMENEX.iOS.SwiftClass swiftClass = new VELMENEX.iOS.SwiftClass("TJ_ADS_ExApi");
                    swiftClass.CallStatic("ShowReward:", Param2Json(param));
                    break;

                default:
                    // Reward fires before Close, so reward handlers run ahead of close handlers,
                    // both synchronously within this call.
                    param.cbi.Run(EventType.Reward);
                    param.cbi.Run(EventType.Close);
                    break;
            }
        }

        public static bool exist
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        AndroidJavaClass javaClass = new AndroidJavaClass("tj.ADS.ExApi");
                        // Only Android asks native code; iOS and every other platform fall through
                        // to the same random answer the Ready checks use.
                        return javaClass.CallStatic<bool>("Exist");
                }
                return UnityEngine.Random.Range(0, 2) > 0;
            }
        }
    }
}
