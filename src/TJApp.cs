/*
 * Exposes app-level calls: the channel value, quitting, and the user agreement and privacy policy
 * pages are passed straight to VELMENEX.APP.Api, while ShowToast is handled here per platform.
 */
using UnityEngine;

/// <summary>
/// 应用API
/// </summary>
public static class TJApp
{
    /// <summary>
    /// 渠道号
    /// </summary>
    public static string channel
    {
        get
        {
            return VELMENEX.APP.Api.channel;
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public static void Quit()
    {
        VELMENEX.APP.Api.Quit();
    }

    /// <summary>
    /// 用户协议
    /// </summary>
    public static void UserAgreement()
    {
        VELMENEX.APP.Api.UserAgreement();
    }

    /// <summary>
    /// 隐私政策
    /// </summary>
    public static void PrivacyPolicy()
    {
        VELMENEX.APP.Api.PrivacyPolicy();
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    public static void ShowToast(string msg)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                // On Android the message goes to the Java helper's static ShowToast, and the using
                // block releases the class reference right after the call.
                using (AndroidJavaClass javaClass = new AndroidJavaClass("tj.tools.unity.AppHelper")) //实例化Unity与java交互的类
                {
                    javaClass.CallStatic("ShowToast", msg);
                }
                break;

            // Every other platform, iOS included, only writes the message to the Unity log, so no
            // toast appears outside Android.
            default:
                Debug.Log("ShowToast = " + msg);
                break;
        }
    }
}
