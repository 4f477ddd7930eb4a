/*
 * Displays the daily free-coin reward and when it can be claimed. Awake stores this instance and
 * finds both text meshes by path under UICamera. The static RefreshTips2 can run at any time, and
 * skips any text mesh not found yet. It reads the static leftTime together with
 * GameManager.DailyGiftNum.
 */
using UnityEngine;

public class GiftDetailCtrl : MonoBehaviour
{
    static TextMesh coinNum_t;
    static TextMesh tips_t;

    public static string coinNum_text;
    public static string tips_text;
    public static string leftTime;

    static GiftDetailCtrl _instance;

    public static GiftDetailCtrl instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;

        Transform uiCamera = GameObject.Find("UICamera").transform;

        coinNum_t = uiCamera.Find("GiftDetail/Canvas/Tips/coin/num_t").GetComponent<TextMesh>();
        tips_t = uiCamera.Find("GiftDetail/Canvas/Tips/tip_t").GetComponent<TextMesh>();
    }

    void OnEnable()
    {
        RefreshTips2();
    }

    /// <summary>
    /// Coins for each of the eight daily claims, indexed by DailyGiftNum; claim 3 gives 25.
    /// </summary>
    static int[] coin_list = { 10, 15, 20, 25, 35, 45, 65, 85 };

    public static void RefreshTips2()
    {
        if (coinNum_t)
        {
            if (GameManager.DailyGiftNum >= 0 && GameManager.DailyGiftNum < 8)
            {
                coinNum_t.text = "X " + coin_list[GameManager.DailyGiftNum];
            }
            else
            {
                coinNum_t.text = "X " + 0;
            }
        }

        if (tips_t)
        {
            if (GameManager.DailyGiftNum >= 8)
            {
                tips_t.text = "明天继续送金币!不见不散哦!";
                return;
            }
            else
            {
                // These two values mean the gift can be claimed now. Otherwise, for example,
                // leftTime "12:30" with DailyGiftNum 2 gives "12:30分钟之后可领取20金币".
                if (leftTime.Equals("免费金币") || leftTime.Equals("00:00"))
                {
                    tips_t.text = "点击领取免费金币";
                }
                else
                {
                    tips_t.text = (leftTime + "分钟之后可领取" + coin_list[GameManager.DailyGiftNum] + "金币");
                }
            }
        }
    }
}
