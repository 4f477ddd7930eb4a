/*
 * Routes app-level calls by platform. On Android each member calls the static method of the same
 * purpose on the Java class tj.APP.ExApi. Elsewhere channel reads "pc", Quit falls back to
 * Application.Quit, and the agreement and privacy calls only write a log line.
 */
using UnityEngine;

namespace VELMENEX.APP
{
    /// <summary>
    /// Application bridge: Android goes to tj.APP.ExApi; other platforms stay in the player.
    /// </summary>
    public class Api
    {
        public static string channel
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        AndroidJavaClass javaClass = new AndroidJavaClass("tj.APP.ExApi");
                        // The channel is asked of native code on every read, and nothing is
                        // cached.
                        return javaClass.CallStatic<string>("Channel");

                    default:
                        return "pc";
                }
            }
        }

        public static void Quit()
        {
            Debug.Log("APP.Quit");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.APP.ExApi");
                    javaClass.CallStatic("Quit");
                    break;

                default:
                    // Unity ignores Application.Quit in the Editor, so there the app keeps
                    // running.
                    Application.Quit();
                    break;
            }
        }

        /// <summary>
        /// There is no default branch, so off Android this only logs.
        /// </summary>
        public static void UserAgreement()
        {
            Debug.Log("APP.UserAgreement");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.APP.ExApi");
                    javaClass.CallStatic("UserAgreement");
                    break;
            }
        }

        /// <summary>
        /// As with UserAgreement, off Android this writes only the log line.
        /// </summary>
        public static void PrivacyPolicy()
        {
            Debug.Log("APP.PrivacyPolicy");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.APP.ExApi");
                    javaClass.CallStatic("PrivacyPolicy");
                    break;
            }
        }
    }
}
