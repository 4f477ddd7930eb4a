/*
 * Forwards analytics events to native code on Android: every method serializes the whole Param to
 * JSON and calls the same-named static method of the Java class. On every other platform, iOS
 * included, the JSON is only written to the Unity log. The payload shape is identical for all
 * methods, so the method name alone tells the native side which kind of event arrived.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VELMENEX.GSA
{
    /// <summary>
    /// Every field is serialized on every call whether the event uses it or not; unset numbers go
    /// out as 0 and an unset id as null.
    /// </summary>
    public class Param
    {
        public string id; // id
        public float cash; // 收入
        public float coin; // 货币量
        public int amount; // 个数
        public float price;// 道具单价
        public int source; // 获得策略
        /// <summary>
        /// Each Param gets its own empty dictionary, so dic serializes as {} unless filled, and as
        /// null only if a caller sets it to null.
        /// </summary>
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }

    public class Api
    {
        /// <summary>
        /// 参数转JSON
        /// </summary>
        /// <param name="param"></param>
        private static string Param2Json(Param param)
        {
            // Public fields keep their own names, e.g. Param { id = "lv1", amount = 2 } becomes
            // {"id":"lv1","cash":0.0,"coin":0.0,"amount":2,"price":0.0,"source":0,"dic":{}}.
            return Newtonsoft.Json.JsonConvert.SerializeObject(param);
        }

        public static void Event(Param param)
        {
            Debug.Log("GSA.Event");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("Event", Param2Json(param));
                    break;

                default:
                    // Off Android each call yields two log lines: the method tag above and this
                    // JSON.
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        public static void EventBegin(Param param)
        {
            Debug.Log("GSA.EventBegin");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("EventBegin", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// EventBegin and EventEnd each send an independent snapshot of their own Param; nothing
        /// here links an End to its Begin, so any pairing rests on the field values the caller puts
        /// in both.
        /// </summary>
        public static void EventEnd(Param param)
        {
            Debug.Log("GSA.EventEnd");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("EventEnd", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        public static void PageBegin(Param param)
        {
            Debug.Log("GSA.PageBegin");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("PageBegin", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// PageEnd likewise carries no reference to the matching PageBegin; only the values sent in
        /// the two calls connect them.
        /// </summary>
        public static void PageEnd(Param param)
        {
            Debug.Log("GSA.PageEnd");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("PageEnd", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// LevelStart, LevelFinish and LevelFail send the same JSON shape; the Java method name
        /// alone marks whether the level began, was completed or failed.
        /// </summary>
        public static void LevelStart(Param param)
        {
            Debug.Log("GSA.LevelStart");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("LevelStart", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        public static void LevelFinish(Param param)
        {
            Debug.Log("GSA.LevelFinish");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("LevelFinish", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        public static void LevelFail(Param param)
        {
            Debug.Log("GSA.LevelFail");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("LevelFail", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// Pay, Buy, Use and Bonus differ only in the Java method called; cash, coin, amount, price
        /// and source are sent exactly as the caller set them, with no checks or conversions here.
        /// </summary>
        public static void Pay(Param param)
        {
            Debug.Log("GSA.Pay");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("Pay", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        public static void Buy(Param param)
        {
            Debug.Log("GSA.Buy");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("Buy", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// A zero or negative amount is not rejected here and reaches native code unchanged.
        /// </summary>
        public static void Use(Param param)
        {
            Debug.Log("GSA.Use");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("Use", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// source is sent as the raw int; nothing on this side interprets it.
        /// </summary>
        public static void Bonus(Param param)
        {
            Debug.Log("GSA.Bonus");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.GSA.ExApi");
                    javaClass.CallStatic("Bonus", Param2Json(param));
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
    }
}
