using UnityEngine;

/// <summary>
/// The classic result on the Finish screen, with the rating prompt.
/// </summary>
public class ShareCtrl : MonoBehaviour
{
    public static bool bo_NewRecord = false;
    public GameObject rateGo;
    public GameObject NewRecord;
    public TextMesh Score;
    public TextMesh Best;

    public void Appear()
    {
        Score.text = "得分 " + GameManager.CurrentScore;
        Best.text = "最佳 " + GameManager.ClassicRecord;
        NewRecord.SetActive(bo_NewRecord);
        rateGo.SetActive(GameManager.IsGame());
    }
}
