using UnityEngine;

public static class RateApp
{
    /// <summary>
    /// Opens the store's rating page: native on Android, only logged elsewhere.
    /// </summary>
    public static void RateGame()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                using (AndroidJavaClass javaClass = new AndroidJavaClass("tj.tools.unity.AppHelper"))
                {
                    javaClass.CallStatic("RateGame");
                }
                break;

            default:
                Debug.Log("RateGame");
                break;
        }
    }
}
