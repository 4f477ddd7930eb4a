/*
 * Shows the player's profile board and lets them edit name, age and gender. Each enable reloads
 * the values from GameManager into the working fields Ls* and locks the inputs. Edit mode unlocks
 * them, and input callbacks validate changes into the working fields. Only CheckClick copies them
 * back to GameManager, so closing the board without confirming discards the edits.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
public class DataScene : MonoBehaviour
{
    public GameObject Board1;
    public GameObject Board2;

    public GameObject EditorMode;
    public GameObject CommonMode;
    public Mask NameMask;
    public InputField EditorName;
    public InputField EditorAge;
    public tk2dSprite Btn_Gender;

    string LsName;
    int LsAge;
    int LsGender;

    void OnEnable()
    {
        ShowBoard2();
    }
    /// <summary>
    /// Stops running tweens and shrinks both boards to 0.1, so the next ScaleTo grows them from
    /// small.
    /// </summary>
    private void OnDisable()
    {
        iTween.Stop(gameObject, true);
        Board1.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        Board2.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        Board1.SetActive(false);
        Board2.SetActive(false);
    }
    void ShowBoard1()
    {
        Board1.SetActive(true);
        iTween.ScaleTo(Board1, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
    void ShowBoard2()
    {
        ExitEditor();
        LsGender = GameManager.MyGender;
        LsName = GameManager.MyName;
        LsAge = GameManager.MyAge;
        EditorName.text = LsName;
        EditorAge.text = LsAge.ToString();
        // Gender 0 to 2 selects sprites 6 to 8.
        Btn_Gender.spriteId = LsGender + 6;
        Board2.SetActive(true);
        iTween.ScaleTo(Board2, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }

    void EnterEditor()
    {
        EditorMode.SetActive(true);
        CommonMode.SetActive(false);
        EditorAge.enabled = true;
        EditorName.enabled = true;
        NameMask.enabled = true;
        Btn_Gender.GetComponent<BoxCollider>().enabled = true;
    }
    void ExitEditor()
    {
        EditorMode.SetActive(false);
        CommonMode.SetActive(true);
        EditorAge.enabled = false;
        EditorName.enabled = false;
        NameMask.enabled = false;
        Btn_Gender.GetComponent<BoxCollider>().enabled = false;
    }

    void EditorClick()
    {
        TJGsa.Event("Edit");

        EnterEditor();
    }
    void CheckClick()
    {
        TJGsa.Event("Finish");

        GameManager.MyName = LsName;
        GameManager.MyGender = LsGender;
        GameManager.MyAge = LsAge;
        ExitEditor();
    }
    void ChangeGender()
    {
        LsGender++;
        // Repeat wraps the value, so pressing at 2 gives 3 and then 0.
        LsGender = (int)Mathf.Repeat(LsGender, 3);
        Btn_Gender.spriteId = LsGender + 6;
    }
    /// <summary>
    /// Rejects any name containing an entry of DataManager.Sensitive: the field shows the previous
    /// working name again and tip 19 appears.
    /// </summary>
    public void NameEditorEnd(string s)
    {
        foreach (string item in DataManager.Sensitive)
        {
            if (s.Contains(item))
            {
                EditorName.text = LsName;
                GameManager.Instance.Tips.SetText(19);
                return;
            }
        }
        LsName = s;
    }
    /// <summary>
    /// An empty entry puts the previous age back into the field. Any other entry goes through
    /// Int32.Parse, so the field is expected to hold digits only.
    /// </summary>
    public void AgeEditorEnd(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            EditorAge.text = LsAge.ToString();
        }
        else
        {
            LsAge = Int32.Parse(s);
        }
    }

    void BtnDown()
    {
        MusicCtrl.Instance.Play(9, false);
    }

    void Close()
    {
        GameManager.Instance.CloseScene(GameManager.CurrentScene);
    }

    /// <summary>
    /// 用户协议
    /// </summary>
    public void yhxy()
    {
        TJApp.UserAgreement();
    }

    /// <summary>
    /// 隐私政策
    /// </summary>
    public void yszc()
    {
        TJApp.PrivacyPolicy();
    }
}
