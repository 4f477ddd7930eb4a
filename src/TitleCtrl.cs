using UnityEngine;

/// <summary>
/// The title screen: opens the classic round, the profile, the daily gift and the exit dialog.
/// </summary>
public class TitleCtrl : MonoBehaviour
{
    public static bool bo_Matching = false;

    void Btn_Classic()
    {
        GameManager.Instance.ChangeTo(GameManager.SceneName.Classic);
    }

    void Btn_Data()
    {
        GameManager.Instance.OpenScene(GameManager.SceneName.DataScene);
    }

    void Btn_Gift()
    {
        GiftDetailCtrl.leftTime = string.Format("{0:00}:{1:00}", GameManager.DailyGiftTime / 60, GameManager.DailyGiftTime % 60);
        GameManager.Instance.OpenScene(GameManager.SceneName.GiftDetail);
    }

    void Btn_Exit()
    {
        GameManager.Instance.OpenScene(GameManager.SceneName.Exit);
    }

    void BtnDown()
    {
        MusicCtrl.Instance.Play(9, false);
    }
}
