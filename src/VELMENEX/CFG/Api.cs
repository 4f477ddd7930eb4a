using System;
using UnityEngine;

namespace VELMENEX.CFG
{
    /// <summary>
    /// Configuration bridge: Android asks tj.CFG.ExApi; elsewhere the configuration counts as synced,
    /// with adverts not shielded.
    /// </summary>
    public class Api
    {
        public static bool synced
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        AndroidJavaClass javaClass = new AndroidJavaClass("tj.CFG.ExApi");
                        return javaClass.CallStatic<bool>("Synced");

                    default:
                        return true;
                }
            }
        }

        public static bool shield
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        AndroidJavaClass javaClass = new AndroidJavaClass("tj.CFG.ExApi");
                        return javaClass.CallStatic<bool>("Shield");

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Runs the action once the configuration is synced: on Android when native code answers
        /// Close through the callback key, elsewhere at once.
        /// </summary>
        public static void WaitSync(Action action)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    CallbackInfo cbi = new CallbackInfo();
                    cbi.Add(EventType.Close, action);
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.CFG.ExApi");
                    javaClass.CallStatic("WaitSync", CallbackManager.Set(cbi));
                    break;

                default:
                    action();
                    break;
            }
        }
    }
}
