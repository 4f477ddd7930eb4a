/*
 * Shows the game-over screen. On enable it shows an interstitial when one is ready and ads are not
 * removed, resets the cover, board and title to hidden, and starts Appear. Appear fades the cover
 * in, stretches the board and fades in the title. After about 1.8 s it shows the share panel in
 * classic mode or the battle board otherwise, reverses the effects, and sets animFinished when the
 * fade-out completes. Buttons restart the classic game through an event, return to the title, or
 * open rating.
 */
using SixMap;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishCtrl : MonoBehaviour
{
    /// <summary>
    /// False while the intro plays and true only after the final fade completes.
    /// </summary>
    public static bool animFinished = false;
    public GameObject board;
    public TextMesh tm;
    public GameObject cover;
    public ShareCtrl ShareTexture;
    public GameObject BattleBoard;

    int showcount = 0;
    List<Map> MapList = new List<Map>();

    void OnEnable()
    {

        TJAds.Param p = new TJAds.Param();

        p.cbi.Add(TJ.DevKit.EventType.曝光, () =>
        {
            TJGsa.Event("ad_Game_over");
        });
        if (TJAds.NormalReady() && !GameManager.IsNoAd)
            TJAds.ShowNormal(p);
        PlayerPrefs.DeleteKey("adtimes");
        animFinished = false;
        if (GameManager.SceneList.Contains(GameManager.SceneName.Classic))
        {
            MusicCtrl.Instance.Play(0, false);
        }
        // Resets the visuals before Appear starts, so a reopened screen begins with a clear cover,
        // a zero-height board and an invisible title.
        iTween.Stop(gameObject, true);
        cover.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        DateSetting.SetLocalScaleY(board.transform, 0);
        tm.color = new Color(1, 1, 1, 0);
        StartCoroutine(Appear());
    }

    private void OnDisable()
    {
        animFinished = false;
    }

    IEnumerator Appear()
    {
        tm.text = "游 戏 结 束";
        iTween.FadeTo(cover, 1, 1);
        iTween.ScaleTo(board, iTween.Hash("y", 0.46f, "time", 1f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        if (GameManager.SceneList.Contains(GameManager.SceneName.Classic))
        {
            ShareTexture.gameObject.SetActive(true);
            ShareTexture.transform.parent = transform;
            DateSetting.SetLocalPositionZ(ShareTexture.transform, 0);
        }
        // Calls TextFade every frame with alpha going from 0 to 1 over 1.3 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.3f, "easetype", iTween.EaseType.linear, "onupdate", "TextFade"));
        yield return new WaitForSeconds(1.5f);
        ShowBoard();
        iTween.FadeTo(cover, 0, 0.5f);
        iTween.ScaleTo(board, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "TextFade", "oncomplete", "AnimComplete"));
    }

    void ShowBoard()
    {
        if (GameManager.SceneList.Contains(GameManager.SceneName.Classic))
        {
            ShareTexture.Appear();
        }
        else
        {
            BattleBoard.SetActive(true);
        }
        // Cycles 0 to 3 and wraps to 0 on the fourth showing.
        showcount++;
        if (showcount == 4)
        {
            showcount = 0;
        }
    }

    void TextFade(float value)
    {
        tm.color = new Color(0.8f, 0.8f, 0.8f, value);
    }
    void AnimComplete()
    {
        animFinished = true;
    }

    /// <summary>
    /// Closes Finish and fires GameRestart; ClassicCtrl handles that event by resetting its
    /// counters.
    /// </summary>
    void ReStart()
    {
        TJGsa.Event("restart");
        GameManager.Instance.CloseScene(GameManager.SceneName.Finish);
        GameEventManager.TriggerGameRestart();
    }

    void Btn_Again()
    {
        TJGsa.Event("restart");

        TitleCtrl.bo_Matching = true;
        GameManager.Instance.ChangeTo(GameManager.SceneName.Title);
    }
    void Btn_Back()
    {
        TJGsa.Event("Restart");

        GameManager.Instance.ChangeTo(GameManager.SceneName.Title);
    }

    void BtnDown()
    {
        MusicCtrl.Instance.Play(9, false);
    }

    void Btn_Close()
    {
        ShareTexture.rateGo.SetActive(false);
    }

    /// <summary>
    /// Opens store rating and hides the prompt. The rating wait starts only while "RateState" is 0.
    /// </summary>
    void Btn_Rate()
    {
        RateApp.RateGame();
        ShareTexture.rateGo.SetActive(false);
        PlayerPrefs.SetString("isgame", "false");
        if (PlayerPrefs.GetInt("RateState") == 0)
        {
            GameAddSet.instance.WaitRateStart();
        }
    }
}
