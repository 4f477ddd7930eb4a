using UnityEngine;

/// <summary>
/// The tutorial of the classic round. Closing it ends the tutorial for this account and arms the
/// one-time star popup (GameManager.MaxNum).
/// </summary>
public class TeachCtrl : MonoBehaviour
{
    public TextMesh Text;

    void OnEnable()
    {
        GameEventManager.CheckTeach += CheckTeach;
    }

    void OnDisable()
    {
        GameEventManager.CheckTeach -= CheckTeach;
    }

    void CheckTeach()
    {
        Text.text = "把数字块拖到棋盘上，三个相同的数字会合成更大的数字";
    }

    void Btn_Close()
    {
        GameManager.isNew = false;
        PlayerPrefs.SetInt("NewPlayer", 1);
        gameObject.SetActive(false);
    }
}
