/*
 * Runs the classic-mode game screen. On enable it shows a banner unless ads are removed,
 * subscribes to the game-over, restart and resurrection events, builds the map and background, and
 * loads the session counters from PlayerPrefs. When GameOver fires, the stored "Resurrection" flag
 * decides whether a revive is offered; star totals and the record are updated, and the saved
 * session keys are reset. The revive board counts down five seconds and then opens the Finish
 * scene, unless a rewarded ad clears 19 cells and fires Resurrection, which writes the live
 * counters back to PlayerPrefs. The rubbish button spends or refills RubbishNum, and CheckRBicon
 * redraws its icon after each change.
 */
using SixMap;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ClassicCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static ClassicCtrl Instance;
    public RandomHex rh;
    public GameObject HexCircle;
    public Transform MapCollection;
    public TeachCtrl Teach;
    public GameObject StarEx;
    public GameObject RBAnim;
    public tk2dSprite RBicon;
    public GameObject[] RBObj;
    /// <summary>
    /// Set to true only when the player is not new; nothing in this class reads it.
    /// </summary>
    public static bool bo_readRecord = false;
    /// <summary>
    /// Written by GameOver and read by GameFinish straight after, to choose between the revive
    /// board and the Finish scene.
    /// </summary>
    public static bool bo_Resurrection = false;

    public GameObject removeAD;

    public GameObject ResurrectionBoard;
    public TextMesh TRt;
    public TextMesh TRB;

    /// <summary>
    /// Seconds left on the revive countdown, running from 5 down to 0.
    /// </summary>
    float Rt = 0;
    public UnityEngine.UI.Image Circle;
    /// <summary>
    /// Scratch list refilled with every map cell each time a revive is granted.
    /// </summary>
    List<Map> MapList = new List<Map>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Buys ad removal. On reward it drops the banner and sets IsNoAd, which makes OnEnable and
    /// OnDisable skip banner work from then on, and it hides the purchase button. A failed purchase
    /// only shows tip 25.
    /// </summary>
    public void RemoveAD()
    {
        TJIap.Param p = new TJIap.Param();
        p.product.name = "2元去广告";
        p.product.price = 2f;
        p.product.description = "2元去广告";
        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            Debug.Log("removeAD");
            TJAds.RemoveBanner();
            GameManager.IsNoAd = true;
            TJAds.freeAd = false;
            removeAD.SetActive(false);
        });
        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
        {
            GameManager.Instance.Tips.SetText(25);
        });

        TJIap.Purchase(p);

    }

    private void OnEnable()
    {
        if (!GameManager.IsNoAd)
        {
            TJAds.Param p = new TJAds.Param();

            p.cbi.Add(TJ.DevKit.EventType.曝光, () =>
            {
                TJGsa.Event("ad_Banner");
            });

            p.place = TJAds.Place.游戏界面;
            TJAds.ShowBanner(p);
        }

        if (TJApp.channel == "huawei" && !GameManager.IsNoAd)
        {
            TJAds.Param p = new TJAds.Param();

            p.cbi.Add(TJ.DevKit.EventType.曝光, () =>
            {
                TJGsa.Event("ad_Banner");
            });

            p.place = TJAds.Place.游戏界面;
            TJAds.ShowBanner(p);
        }

        // Every subscription here is removed in OnDisable, so reopening the screen does not attach
        // the handlers twice.
        MusicCtrl.Instance.PlayBGM(0);
        GameEventManager.GameOver += GameOver;
        GameEventManager.GameRestart += GameRestart;
        GameEventManager.Resurrection += Resurrection;

        // The inner else is never reached because the outer test is the same. The setters store
        // the values set here while Classic is open, so Initial below reads them back.
        if (GameManager.isNew)
        {
            if (GameManager.isNew)
            {
                GameManager.RubbishNum = 1;
                GameManager.MaxNum = 4;
            }
            else
            {
                GameManager.MaxNum = 3;
            }
            PlayerPrefs.SetInt("Resurrection", 1);
            bo_readRecord = false;

            //自动初始化经典模式数据
            GameManager.BuyRubbishNum = 0;
            GameManager.CurrentStarNum = 0;
            GameManager.CurrentScore = 0;
            PlayerPrefs.SetString("ClassicAccountID", GameManager.LocalAccountID);
        }
        else
        {
            bo_readRecord = true;
        }

        // The map is built before Initial runs, and the hex spawner is placed at z 0 before it is
        // activated.
        GameManager.Instance.CreatMap(new Vector3(0, 1.5f, 0), rh, MapCollection);
        CreatBG();
        Initial();
        DateSetting.SetPositionZ(rh.transform, 0);
        rh.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        if (!GameManager.IsNoAd)
        {
            TJAds.RemoveBanner();
        }

        MusicCtrl.Instance.StopBGM();
        GameEventManager.GameOver -= GameOver;
        GameEventManager.GameRestart -= GameRestart;
        GameEventManager.Resurrection -= Resurrection;
    }

    /// <summary>
    /// Start runs once, after the first OnEnable; the tutorial opens 0.1 s later, and only for a
    /// new player.
    /// </summary>
    private void Start()
    {
        if (GameManager.isNew)
        {
            Invoke("StartTeach", 0.1f);
        }
    }

    void StartTeach()
    {
        Teach.gameObject.SetActive(true);
        GameEventManager.TriggerCheckTeach();
    }

    /// <summary>
    /// Loads the session counters from keys that GameOver resets and Resurrection snapshots. When a
    /// key is missing, MaxNum and RubbishNum default to 3 and the rest to 0. CheckRBicon then shows
    /// the matching icon.
    /// </summary>
    void Initial()
    {
        GameManager.BuyRubbishNum = PlayerPrefs.GetInt("ClassicBuyRubbishNum", 0);
        GameManager.MaxNum = PlayerPrefs.GetInt("ClassicMaxNum", 3);
        GameManager.CurrentStarNum = PlayerPrefs.GetInt("CurrentStarNum", 0);
        GameManager.CurrentScore = PlayerPrefs.GetInt("ClassicScore", 0);
        GameManager.RubbishNum = PlayerPrefs.GetInt("ClassicRubbishNum", 3);
        CheckRBicon();
    }

    /// <summary>
    /// With a revive available it starts the countdown and shows how far the score is from the
    /// record. For example, a record of 500 and a score of 320 gives a gap of 180. Otherwise it
    /// opens the Finish scene at once. The analytics end event is sent in both cases.
    /// </summary>
    void GameFinish()
    {
        if (bo_Resurrection)
        {
            StartCoroutine("ResurrectionReadTime");
            if (GameManager.ClassicRecord > GameManager.CurrentScore)
            {
                TRB.text = "距离最佳得分还差" + (GameManager.ClassicRecord - GameManager.CurrentScore).ToString() + "分";
            }
            else
            {
                TRB.text = "想要获得更高的分数吗？";
            }

            // The scale is reset to one first so that ScaleFrom animates from 0.1 up to full size,
            // even if an earlier tween left it smaller.
            ResurrectionBoard.transform.localScale = Vector3.one;
            ResurrectionBoard.SetActive(true);
            iTween.ScaleFrom(ResurrectionBoard, iTween.Hash("scale", Vector3.one * 0.1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }
        else
        {
            GameManager.Instance.OpenScene(GameManager.SceneName.Finish);
        }

        TJGsa.EventEnd(new TJGsa.Param { id = "normal_mode" });


    }

    /// <summary>
    /// Restarts the countdown from 5, but only while the revive board is open.
    /// </summary>
    void LsCallBack()
    {
        if (ResurrectionBoard.activeSelf)
        {
            StartCoroutine("ResurrectionReadTime");
        }
    }

    /// <summary>
    /// Started by name so StopCoroutine("ResurrectionReadTime") can cancel it. Each frame Rt drops
    /// by the frame time and is clamped to 0–5. The ring fill is Rt/5 and the label rounds up, so
    /// Rt 3.2 gives fill 0.64 and the text "4". At 0 it opens Finish, then hides and resets the
    /// board 1.5 s later for the next use.
    /// </summary>
    IEnumerator ResurrectionReadTime()
    {
        Rt = 5;
        while (Rt > 0)
        {
            Rt = Mathf.Clamp(Rt - Time.deltaTime, 0f, 5f);
            Circle.fillAmount = Rt / 5;
            TRt.text = Mathf.Ceil(Rt).ToString();
            yield return 1;
        }
        GameManager.Instance.OpenScene(GameManager.SceneName.Finish);
        yield return new WaitForSeconds(1.5f);
        ResurrectionBoard.SetActive(false);
        Circle.fillAmount = 1;
        TRt.text = "5";
    }

    /// <summary>
    /// A "Resurrection" value of 1 means no revive has been used yet, so the lifetime star total
    /// simply adds this run's stars. After a revive, LastStarNum holds the stars already counted at
    /// the first game over and is subtracted. Example: total 100, first game over with 10 stars
    /// gives 110. After the revive, 4 more stars make CurrentStarNum 14, and the second game over
    /// gives 110 + 14 - 10 = 114.
    /// </summary>
    public void GameOver()
    {
        int s;
        if (PlayerPrefs.GetInt("Resurrection") == 1)
        {
            bo_Resurrection = true;
            s = GameManager.ClassisStarNum + GameManager.CurrentStarNum;
        }
        else
        {
            bo_Resurrection = false;
            s = GameManager.ClassisStarNum + GameManager.CurrentStarNum - PlayerPrefs.GetInt("LastStarNum");
        }
        // GameFinish runs before ClassicRecord is raised, so the gap shown on the revive board is
        // measured against the old record.
        GameFinish();
        GameManager.ClassisStarNum = s;

        if (GameManager.CurrentScore > GameManager.ClassicRecord)
        {
            GameManager.ClassicRecord = GameManager.CurrentScore;
            ShareCtrl.bo_NewRecord = true;
        }
        else
        {
            ShareCtrl.bo_NewRecord = false;
        }

        // Resets the saved session to new-game defaults and re-allows a revive. If the player
        // revives, the Resurrection handler overwrites these keys with the live values.
        PlayerPrefs.SetInt("ClassicBuyRubbishNum", 0);
        PlayerPrefs.SetInt("ClassicMaxNum", 3);
        PlayerPrefs.SetInt("CurrentStarNum", 0);
        PlayerPrefs.SetInt("ClassicScore", 0);
        PlayerPrefs.SetInt("ClassicRubbishNum", 3);
        PlayerPrefs.SetInt("Resurrection", 1);
        PlayerPrefs.SetInt("LastStarNum", 0);
    }

    /// <summary>
    /// Resets only the in-memory counters; GameOver has already reset the saved keys. The style
    /// check on the spawner is delayed 0.1 s.
    /// </summary>
    void GameRestart()
    {
        GameManager.BuyRubbishNum = 0;
        GameManager.MaxNum = 3;
        GameManager.CurrentStarNum = 0;
        GameManager.CurrentScore = 0;
        GameManager.RubbishNum = 3;
        CheckRBicon();

        StartCoroutine(MyFunction.DelayDo(() => { rh.CheckStyle(false); }, 0.1f));
    }

    /// <summary>
    /// The S key calls GameOver directly. HexCircle turns 90 degrees per second, clockwise because
    /// of the negative z angle.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            GameOver();
        }
        HexCircle.transform.Rotate(0, 0, -90 * Time.deltaTime);
    }

    /// <summary>
    /// Loads the background prefab by skin number, so SkinID 2 loads "BG/BG2". It is instantiated
    /// at this object's position and not parented to it.
    /// </summary>
    void CreatBG()
    {
        Instantiate(Resources.Load("BG/BG" + GameManager.SkinID), transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Setting "Resurrection" to 0 makes the next GameOver skip the revive board and subtract
    /// LastStarNum. Both star keys take the current star count at the moment of revival.
    /// </summary>
    void Resurrection()
    {
        PlayerPrefs.SetInt("Resurrection", 0);
        PlayerPrefs.SetInt("ClassicBuyRubbishNum", GameManager.BuyRubbishNum);
        PlayerPrefs.SetInt("ClassicMaxNum", GameManager.MaxNum);
        PlayerPrefs.SetInt("LastStarNum", GameManager.CurrentStarNum);
        PlayerPrefs.SetInt("CurrentStarNum", GameManager.CurrentStarNum);
        PlayerPrefs.SetInt("ClassicScore", GameManager.CurrentScore);
        PlayerPrefs.SetInt("ClassicRubbishNum", GameManager.RubbishNum);

        StartCoroutine(MyFunction.DelayDo(() => { rh.CheckStyle(false); }, 0.2f));
    }

    #region 按钮回调

    /// <summary>
    /// Shows a rewarded ad. On reward it gathers every cell from the Length*2-1 rows of MapArray
    /// (Length 5 gives 9 rows) and clears 19 random ones. Each picked cell is removed from the
    /// list, so no cell is chosen twice. It then stops the countdown, resets the board and fires
    /// TriggerResurrection.
    /// </summary>
    void Btn_Resurrection()
    {
        TJGsa.Event("Again");

        TJGsa.Event("ad_Resurrection");
        TJGsa.Event("ad_open_show");
        TJAds.Param p = new TJAds.Param();

        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            MapList.Clear();
            for (int i = 0; i < GameManager.Length * 2 - 1; i++)
            {
                for (int j = 0; j < GameManager.MapArray[i].Length; j++)
                {
                    MapList.Add(GameManager.MapArray[i][j]);
                }
            }
            for (int i = 0; i < 19; i++)
            {
                int n = UnityEngine.Random.Range(0, MapList.Count);
                MapList[n].Clear();
                MapList.RemoveAt(n);
            }


            StopCoroutine("ResurrectionReadTime");
            ResurrectionBoard.SetActive(false);
            Circle.fillAmount = 1;
            TRt.text = "5";
            GameEventManager.TriggerResurrection();
        });
        // Closing the ad without a reward leaves the countdown running, so the board still times
        // out into Finish.
        p.cbi.Add(TJ.DevKit.EventType.关闭, () => { });
        // If no ad is available the running countdown is stopped and starts again from 5, so the
        // board never stays open with no timer running, nor with two.
        p.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
        {
            GameManager.Instance.Tips.SetText(3);
            StopCoroutine("ResurrectionReadTime");
            StartCoroutine("ResurrectionReadTime");
        });
        TJAds.ShowReward(p);
    }

    void BtnDown()
    {
        MusicCtrl.Instance.Play(9, false);
    }

    /// <summary>
    /// Taps are ignored while UIEvents.bo_move is set. New players can only spend their free uses.
    /// Otherwise one use is spent if any remain. When none remain, the first refill comes from a
    /// rewarded ad, or from a purchase on the huawei channel when ads are off, and the second from
    /// a purchase. Each refill sets RubbishNum to 5 and raises BuyRubbishNum. After two refills, an
    /// empty bin goes to GameEggsCtrl with tip 7.
    /// </summary>
    void Btn_Rubbish()
    {
        TJGsa.Event("Next");

        if (UIEvents.bo_move)
        {
            return;
        }
        if (GameManager.isNew)
        {
            if (GameManager.RubbishNum > 0)
            {
                GameManager.RubbishNum--;
                UIEvents.UICtrl.CheckStyle(false);
            }
        }
        else if (GameManager.BuyRubbishNum >= 2 && GameManager.RubbishNum == 0)
        {
            GameEggsCtrl.instance.AddRubbishNum();
            GameManager.Instance.Tips.SetText(7);
        }
        else
        {
            if (GameManager.RubbishNum > 0)
            {
                GameManager.RubbishNum--;
                UIEvents.UICtrl.CheckStyle(false);
            }
            else if (GameManager.BuyRubbishNum == 0)
            {
                TJGsa.Event("ad_open_show");

                if (TJApp.channel == "huawei")
                {
                    if (TJCfg.adOpen)
                    {
                        TJAds.Param p = new TJAds.Param();

                        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                        {
                            TJGsa.Event("ad_open_click");
                            GameManager.BuyRubbishNum++;
                            GameManager.RubbishNum = 5;
                            CheckRBicon();
                        });
                        p.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
                        {
                            GameManager.Instance.Tips.SetText(3);
                        });
                        TJAds.ShowReward(p);
                    }
                    else //购买
                    {
                        TJIap.Param p = new TJIap.Param();
                        p.product.name = "垃圾桶";
                        p.product.price = 1;
                        p.product.description = "垃圾桶";
                        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                        {
                            GameManager.BuyRubbishNum++;
                            GameManager.RubbishNum = 5;
                            GameManager.Instance.Tips.SetText(14);
                        });
                        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
                        {
                            GameManager.Instance.Tips.SetText(25);
                        });
                        TJIap.Purchase(p);
                    }
                }
                else
                {
                    TJAds.Param p = new TJAds.Param();

                    p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                    {
                        TJGsa.Event("ad_open_click");
                        GameManager.BuyRubbishNum++;
                        GameManager.RubbishNum = 5;
                        CheckRBicon();
                    });
                    p.cbi.Add(TJ.DevKit.EventType.不发奖励, () => { });
                    p.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
                    {
                        GameManager.Instance.Tips.SetText(3);
                    });
                    TJAds.ShowReward(p);
                }
            }
            else
            {
                TJIap.Param p = new TJIap.Param();
                p.product.name = "垃圾桶";
                p.product.price = 1;
                p.product.description = "垃圾桶";
                p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                {
                    GameManager.BuyRubbishNum++;
                    GameManager.RubbishNum = 5;
                    GameManager.Instance.Tips.SetText(14);
                });
                p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
                {
                    GameManager.Instance.Tips.SetText(25);
                });
                TJIap.Purchase(p);
            }
            // This call and the one below redraw the icon at once. Ad and purchase rewards arrive
            // later, so the ad callbacks redraw it again themselves; the purchase callbacks do
            // not.
            CheckRBicon();

        }
        CheckRBicon();
    }

    /// <summary>
    /// Hides every RBObj entry, then shows one. Entry 2 is shown only when refills remain
    /// (BuyRubbishNum below 2) and RubbishNum is 0; otherwise entry 0 is shown with sprite 1. RBObj
    /// needs at least three entries.
    /// </summary>
    void CheckRBicon()
    {
        RBAnim.SetActive(true);
        RBicon.gameObject.SetActive(false);
        foreach (var item in RBObj)
        {
            item.SetActive(false);
        }
        if (GameManager.BuyRubbishNum < 2)
        {
            if (GameManager.RubbishNum == 0)
            {
                RBObj[2].SetActive(true);
            }
            else
            {
                RBObj[0].SetActive(true);
                RBicon.spriteId = 1;
            }
        }
        else
        {
            RBObj[0].SetActive(true);
            RBicon.spriteId = 1;
        }
    }

    void Btn_Back()
    {
        GameManager.Instance.ChangeTo(GameManager.SceneName.Title);
    }

    public void OpenStarE()
    {
        StarEx.SetActive(true);
    }

    void CloseStarE()
    {
        StarEx.SetActive(false);
    }
    #endregion
}
