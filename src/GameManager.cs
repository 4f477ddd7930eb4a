/*
 * Keeps the game's global state and flow in one scene-wide singleton. Most player data lives in
 * PlayerPrefs behind static properties, and many setters raise GameEventManager.TriggerCheckData
 * so listeners can refresh. Scene panels are stacked in SceneList: OpenScene pushes a panel, and
 * ChangeTo clears the stack and opens the next panel under a camera animation. Start runs Init and
 * then opens Login, and server login data flows through PlayerInit into the properties. CreatMap
 * builds the hexagonal board of Map cells for the player or the AI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text; 
using DG.Tweening;
using SixMap;


public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public const string ChannelId = "Tencent";
	public const string ad_place = "null";
	public const string Version = "1.5.5";
	
	public Sprite Icon;
	public static List<SceneName> SceneList = new List<SceneName>();
	public static int maxnum;
	public static int currentstarnum;
	public static int currentscore;
    public static int opponentscore;
	public static int buyrubbishnum;
    public static int rubbishnum;
	/// <summary>
	/// Side length of the hexagonal board; CreatMap builds 2*Length-1 rows from it.
	/// </summary>
	public static int Length = 4;
	/// <summary>
	/// Spacing between neighbouring cells in world units; row spacing is Clearance/2*1.71.
	/// </summary>
	public static float Clearance = 0.85f;
	public static Map[][] MapArray;
	public static Map[][] AIMapArray;
	public static int skintrialid = 0;public static int TrialTime = 0;
	public static int DailyGiftNum = 1;public static int DailyGiftTime = 0;

    public Map MapPrefab;
	public static int SkinID;
	public tk2dSpriteCollection[] Skin;
    public static Sprite headimage;
 
	Vector3 target;
	Vector3 target2;
	public Camera UICamera;
	public GameObject[] Scenes;
	public GameObject NoClick;
	public TipsCtrl Tips;

	/// <summary>
	/// Set by ChangeTo and read by ChangeScene only after its 0.5 second wait, so a second ChangeTo
	/// inside that window changes which scene opens.
	/// </summary>
	public static SceneName NextScene;

	float _escapeCount;
	bool changeLoginOver;
	public GameObject DailyGift;

    public static DateTime PauseTime;
    public static DateTime DisconnectTime;
    public static TimeSpan SpendTime;

    public Font mFont;

	/// <summary>
	/// Per-account flag: the player counts as new while no "NewPlayer"+LocalAccountID key exists,
	/// so setting false writes the key and setting true deletes it.
	/// </summary>
	public static bool isNew
	{
		get
		{
			if (PlayerPrefs.HasKey("NewPlayer"+LocalAccountID))
				return false;
			else
				return true;
		}
		set
		{
			if (!value)
			{
				PlayerPrefs.SetInt("NewPlayer"+LocalAccountID, 1);
			}
			else
			{
				PlayerPrefs.DeleteKey("NewPlayer"+LocalAccountID);
			}
		}
	}
	
	public static string LocalAccountID
	{
		get{ return PlayerPrefs.GetString("LocalAccountID", "000"); }
		set{ PlayerPrefs.SetString("LocalAccountID", value); }
	}

	public static string LocalGuestAccountID
	{
		get{ return PlayerPrefs.GetString("LocalGuestAccountID"); }
		set{ PlayerPrefs.SetString("LocalGuestAccountID", value); }
	}

	public static string MachineAccountID
	{
		get{ return PlayerPrefs.GetString ("MachineAccountID"); }
		set{ PlayerPrefs.SetString ("MachineAccountID", value); }
	}

	public static string UserID
	{
		get{ return PlayerPrefs.GetString("UserID"); }
		set{ PlayerPrefs.SetString("UserID", value); }
	}
	
	public static int PicShareCount
	{
		get{ return PlayerPrefs.GetInt ("PicShareCount", 0); }
		set{ PlayerPrefs.SetInt ("PicShareCount", value); }
	}

	public static int VidShowCount
	{
		get{ return PlayerPrefs.GetInt ("VidShowCount", 0); }
		set{ PlayerPrefs.SetInt ("VidShowCount", value); }
	}

	/// <summary>
	/// Reward falls with the share count: 0 shares gives 30, 1 gives 20, and 2 or more gives 10.
	/// </summary>
	public static int ShareReward
	{
		get{ return 30 - Mathf.Min(PicShareCount, 2) * 10; }
	}

	private static int adTimes = 0;
	public static int AdTimes
	{
		get
		{
			adTimes = PlayerPrefs.GetInt("adtimes", 0);
			return adTimes;
		}
		set
		{
			adTimes = value;
			PlayerPrefs.SetInt("adtimes", value);
		}
	}

    public static int MaxNum
    {
        get { return maxnum; }
        // The whole assignment is ignored unless Classic is somewhere in the scene stack. The star
        // panel opens once, when the value reaches 7 while the global "NewPlayer" flag is 1; the
        // flag then becomes 2.
        set 
        {
            if (SceneList.Contains(SceneName.Classic))
            {
                if (value == 7 && PlayerPrefs.GetInt("NewPlayer") == 1)
                {
                    ClassicCtrl.Instance.OpenStarE();
                    PlayerPrefs.SetInt("NewPlayer", 2);
                }
                maxnum = value;           
                PlayerPrefs.SetInt("ClassicMaxNum", value);
            }
        }
    }

    public static int CurrentStarNum
    {
        get { return currentstarnum; }
        set 
        {
            currentstarnum = value;
            PlayerPrefs.SetInt("CurrentStarNum", value);
            GameEventManager.TriggerCheckData(DataID.CurrentStarNum);
        }
    }
	
	public static int CurrentScore
	{
		get{return currentscore;}
		set{
            // In Classic the score is saved, and an ad shows when a gain under 100 crosses 500,
            // 1000, 2000 up to 32000. For example 480 to 520 shows one, while 0 to 600 shows none.
            // Elsewhere the gain is dealt as damage, so 100 to 130 takes 30 from P2Hp.
            if (SceneList.Contains(SceneName.Classic))
            {
                PlayerPrefs.SetInt("ClassicScore", value);
                if (value - currentscore < 100)
                {
                    if (value >= 500 && currentscore < 500)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 1000 && currentscore < 1000)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 2000 && currentscore < 2000)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 4000 && currentscore < 4000)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 8000 && currentscore < 8000)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 16000 && currentscore < 16000)
                    {
                        TJAds.ShowNormal();
                    }
                    else if (value >= 32000 && currentscore < 32000)
                    {
                        TJAds.ShowNormal();
                    }
                }
                
            }
            else
            {
                BattleCtrl.Instance.P2Hp -= value - currentscore;
            }
            // TriggerCheckData fires only on a real change, but the save and the P2Hp deduction
            // above run even when the value is unchanged.
            if (currentscore != value)
            {
                currentscore = value;
                GameEventManager.TriggerCheckData(DataID.CurrentScore);
            }		
		}
	}

    public static int OpponentScore
    {
        get { return opponentscore; }
        set 
        { 
            // The opponent's score gain comes off the player's P1Hp, as CurrentScore does for
            // P2Hp; this runs on every set with no Classic check.
            BattleCtrl.Instance.P1Hp -= value - opponentscore;
            opponentscore = value;
            GameEventManager.TriggerCheckData(DataID.OpponentScore);
        }
    }
	
	public static int BuyRubbishNum
	{
		get{return buyrubbishnum;}
		set{
			buyrubbishnum = value;
            if (SceneList.Contains(SceneName.Classic))
            {
                PlayerPrefs.SetInt("ClassicBuyRubbishNum", value);
            }	
		}
	}
    
	public static int RubbishNum
	{
		// Every read reloads from PlayerPrefs with a default of 3, so a value set while neither
		// Classic nor Exchange is stacked is not saved and is lost on the next read.
		get{
            rubbishnum = PlayerPrefs.GetInt("ClassicRubbishNum", 3);
            return rubbishnum;
        }
		set{
            rubbishnum = value;
            if (SceneList.Contains(SceneName.Classic) || SceneList.Contains(SceneName.Exchange))
            {
                PlayerPrefs.SetInt("ClassicRubbishNum", value);
            }
            GameEventManager.TriggerCheckData(DataID.RubbishNum);
		}
	}

    public static int ClassicRecord
    {
        get { return PlayerPrefs.GetInt("ClassicRecord", 0); }
        set 
        {
            PlayerPrefs.SetInt("ClassicRecord", value);
			// The record is saved before CheckCRank runs, so its threshold test reads the new
			// value.
			CheckCRank (value);
            GameEventManager.TriggerCheckData(DataID.ClassicRecord);
        }
    }

	/// <summary>
	/// Scans the first 500 entries of DataManager.CPList and takes the first entry the score beats
	/// as the rank. Beating entry 0 gives rank 1. If no entry is beaten, or the record is under the
	/// threshold, ClassicRank keeps its old value.
	/// </summary>
	public static void CheckCRank(int score)
	{
		if(ClassicRecord < 144814)return;
		for(int i = 0;i<500;i++)
		{
			if(score > DataManager.CPList[i].score)
			{
				GameManager.ClassicRank = i+1;
				break;
			}
		}
	}

	public static int ClassisStarNum
	{
		get { return PlayerPrefs.GetInt("ClassisStarNum", 0); }
		set 
		{
			PlayerPrefs.SetInt("ClassisStarNum", value);
			GameEventManager.TriggerCheckData(DataID.ClassisStarNum);
		}
	}

	public static int RemoteClassicRecord
	{
		get { return PlayerPrefs.GetInt("RemoteClassicRecord", 0); }
		set 
		{
			PlayerPrefs.SetInt("RemoteClassicRecord", value);
			// Raises the local record's DataID, so the same listeners refresh for remote and local
			// values.
			GameEventManager.TriggerCheckData(DataID.ClassicRecord);
		}
	}
	public static int RemoteStarNum
	{
		get { return PlayerPrefs.GetInt("RemoteStarNum", 0); }
		set 
		{
			PlayerPrefs.SetInt("RemoteStarNum", value);
			GameEventManager.TriggerCheckData(DataID.ClassisStarNum);
		}
	}
	
	public static int ClassicRank
	{
		get{ return PlayerPrefs.GetInt("ClassicRank", 1000);}
		set
		{
			PlayerPrefs.SetInt("ClassicRank", value);
			GameEventManager.TriggerCheckData(DataID.ClassicRank);
		}
	}

    public static int BattleRecord
    {
        get { return PlayerPrefs.GetInt("BattleRecord", 0); }
        set 
        {
            PlayerPrefs.SetInt("BattleRecord", value);
            GameEventManager.TriggerCheckData(DataID.BattleRecord);
        }
    }

    public static int BattleWin
    {
        get { return PlayerPrefs.GetInt("BattleWin", 0); }
        set 
        {
            PlayerPrefs.SetInt("BattleWin", value);
            GameEventManager.TriggerCheckData(DataID.BattleWin);
        }
    }

	public static int BattleRank
	{
		get{return PlayerPrefs.GetInt("BattleRank", 0);}
		set{
			PlayerPrefs.SetInt ("BattleRank", value);
			GameEventManager.TriggerCheckData(DataID.BattleRank);
		}
	}

	public static int PKScore
	{
		get{ return PlayerPrefs.GetInt ("PKScore", 1000); }
		// Negative values are clamped, so setting -20 stores 0 and ranks 0.
		set
		{
			PlayerPrefs.SetInt ("PKScore", Mathf.Max(0, value));
			CheckPKRank (Mathf.Max(0, value));
			GameEventManager.TriggerCheckData (DataID.PKScore);
		}
	}

	/// <summary>
	/// Works like CheckCRank over DataManager.BPList. The threshold check reads PKScore back, so it
	/// only works when called from the PKScore setter after the save.
	/// </summary>
	public static void CheckPKRank(int score)
	{
		if(PKScore < 756)return;
		for(int i = 0;i<500;i++)
		{
			if(score > DataManager.BPList[i].PKscore)
			{
				GameManager.PKRank = i+1;
				break;
			}
		}
	}

	public static int PKWinCount
	{
		get{ return PlayerPrefs.GetInt ("PKWinCount", 0); }
		set
		{
			PlayerPrefs.SetInt ("PKWinCount", value);
			GameEventManager.TriggerCheckData (DataID.PKWinCount);
		}
	}

	public static int PKRank
	{
		get{ return PlayerPrefs.GetInt ("PKRank", 488); }
		set
		{
			PlayerPrefs.SetInt ("PKRank", value);
			GameEventManager.TriggerCheckData (DataID.PKRank);
		}
	}
	
	public static int CoinNum
	{
		get{return PlayerPrefs.GetInt("CoinNum", 0);}
		set
		{
			PlayerPrefs.SetInt ("CoinNum", value);
			GameEventManager.TriggerCheckData(DataID.CoinNum);
		}
	}
	
	public static int MyAge
	{
		get{ return PlayerPrefs.GetInt ("MyAge", 0); }
		set{ PlayerPrefs.SetInt ("MyAge", value); }
	}
	
	public static string MyName
	{
		get
		{
			string tempstr = null;
			// The name is stored as space-separated decimal char codes, for example "Ab" as "65
			// 98", and each code is turned back into a char. The fallback applies only when the
			// key is absent; a stored empty string comes back empty.
			if(PlayerPrefs.GetString("MyName").Length > 0)
			{
				foreach(String charascii in PlayerPrefs.GetString("MyName").Split(new char[]{' '}))
				{
					tempstr += (char)int.Parse(charascii);
				}
				return tempstr;
			}
			else
				return PlayerPrefs.GetString("MyName", "拼拼酱");
		}
		set
		{
			// Each char's code is written followed by a space, and Trim drops the last space.
			// Empty input is stored as it is.
			if(value!=null && value.Length>0)
			{
				string tempstr = null;
				foreach(char character in value)
				{
					tempstr = tempstr + (int)character + " ";
				}
				PlayerPrefs.SetString ("MyName", tempstr.Trim());
			}
			else
				PlayerPrefs.SetString("MyName", value);
			GameEventManager.TriggerCheckData(DataID.MyName);
		}
	}
	
	public static string MyCity
	{
		get{ return "未知"; }
		set{ }
	}
	
	public static int MyGender
	{
		get { return PlayerPrefs.GetInt("MyGender", 0); }
		set
		{
			PlayerPrefs.SetInt ("MyGender", value);
			GameEventManager.TriggerCheckData(DataID.MyGender);
		}
	}

	public static string LeapPayData
	{
		// Kept per account, because the key carries LocalAccountID; "NULL" comes back when no data
		// is stored.
		get{ return PlayerPrefs.GetString ("LeapPayData#"+LocalAccountID, "NULL"); }
		set{ PlayerPrefs.SetString ("LeapPayData#"+LocalAccountID, value);}
	}

	public static int SkinTrialID 
	{
		get { return skintrialid; }
		set 
		{ 
			skintrialid = value; 
			// When the trial ends (id 0), the skin falls back to 0 unless the player owns the
			// current SkinID.
			if(skintrialid==0 && !SkinCtrl.HaveSkin((SkinCtrl.SkinType)SkinID))
			{
				SkinID = 0;
			}
		}
	}

	public tk2dSpriteCollectionData GetSkin()
	{
		// SkinID must be a valid index into the Skin array; MySelectSkin keeps it below 5.
		return Skin[SkinID].spriteCollection;
	}

	public static int MySelectSkin
	{
		get { return PlayerPrefs.GetInt("MySelectSkin", 1); }
		set 
		{ 
			// The stored value is read as a single bit, and its base-2 log gives the skin index: 8
			// gives SkinID 3, while 32 gives 5 and falls back to 0. The cast truncates, so 3 gives
			// 1.
			SkinID = (int)Mathf.Log(value, 2f);
			if(SkinID >= 5)
			{
				SkinID = 0;
			}
			PlayerPrefs.SetInt("MySelectSkin", value);
		}
	}
	
	public static int MySkinList
	{
		get { return PlayerPrefs.GetInt("MySkinList", 1); }
		set { PlayerPrefs.SetInt("MySkinList", value); }
	}

    public static Sprite HeadImage
    {
        get { return headimage; }
        set { headimage = value; GameEventManager.TriggerCheckData(DataID.HeadImage);}
    }

	void Awake()
	{
        Application.targetFrameRate = 60;
		Instance = this;
        // Writes "true" only on first launch, so a later stored value survives restarts.
        if(!PlayerPrefs.HasKey("isgame"))
            PlayerPrefs.SetString("isgame", "true");
	}
	
	void Start ()
	{
		// Init must finish before the Login scene opens, because DataManager and the stored skin
		// are needed first.
		Init();
		OpenScene(SceneName.Login);
        LoginCtrl.Instance.OpenLogin1();
	}

	private void Init()
	{
		DataManager.Init();
        DailyInit();
        FontInit();
		// Assigning the property to itself runs its setter, which derives SkinID from the stored
		// bit value.
		MySelectSkin = MySelectSkin;
        // A pending PK penalty is taken off as 30 points at startup, and the key is then removed.
        if (PlayerPrefs.HasKey("PKPunish"))
        {
            PKScore -= 30;
            PlayerPrefs.DeleteKey("PKPunish");
        }
	}

	private void VersionInit()
	{

	}

    public static bool IsGame()
    {
	    // One channel is always reported as not a game, whatever "isgame" holds.
	    if(TJApp.channel == "4399") return false;
        return PlayerPrefs.GetString("isgame").Equals("true");
	}
	
	public void LoginLocal()
	{
	}

    public void ReLogin()
    {
        OpenScene(SceneName.ReLogin);
    }

	private void BtnDown()
	{
		MusicCtrl.Instance.Play(9, false);
	}

	/// <summary>
	/// Takes a login response and stores it through the property setters, each raising its own
	/// change event. A pending PK penalty for the same account is sent to the server before the
	/// rest. A different account drops every pending penalty key.
	/// </summary>
	public void PlayerInit(DataArgs da)
	{
        if (string.Equals(LocalAccountID, da.Data["accountid"].ToString()))
		{
            if (PlayerPrefs.HasKey("PKPunish"))
            {
                // Sends the local PK score plus the penalty. The callback runs later, after the
                // synchronous assignments below, so on status "0" its server values overwrite
                // them.
                HTTPServer.CheckPKInfo(PKScore + PlayerPrefs.GetInt("PKPunish"), (DataArgs PKda) => 
                {
                    if (string.Equals(PKda.Data["status"].ToString(), "0"))
                    {
                        GameManager.PKScore = PKda.dataPlayer.PKscore;
                        GameManager.PKWinCount = PKda.dataPlayer.PKwincount;
                        GameManager.PKRank = PKda.dataPlayer.PKrank;
                        PlayerPrefs.DeleteKey("PKPunish");
                    }
                });
            }
		}
		else
        {
            PlayerPrefs.DeleteKey("PKPunish");
			PlayerPrefs.DeleteKey("ClassicPunish");
			PlayerPrefs.DeleteKey("ClassicStarPunish");
        }

        LocalAccountID = da.Data["accountid"].ToString();
        LocalGuestAccountID  = da.Data["accountid"].ToString();

        UserID = da.dataPlayer.userid;

        // A response with an empty userid marks this account as the machine's own; logging in
        // again with a userid to that same account clears the mark.
        if(string.IsNullOrEmpty(da.Data["userid"].ToString()))
        {
            MachineAccountID = da.Data["accountid"].ToString();
        }
        else if(string.Equals(MachineAccountID, da.Data["accountid"].ToString()))
        {
            MachineAccountID = null;
        }

        da.dataPlayer.GetHeadImage(null);
        // The head image loads asynchronously, so the coroutine waits for it.
        StartCoroutine(SetHeadIm(da));

		MyName = da.dataPlayer.nickname;
		MyCity = da.dataPlayer.city;
		MyGender = da.dataPlayer.gender;
		MySkinList = da.dataPlayer.skinlist;
		MySelectSkin = da.dataPlayer.selectskin;
		MyAge = da.dataPlayer.age;
		ClassicRank = da.dataPlayer.scorerank;
		BattleRank = da.dataPlayer.wincountrank;
		CoinNum = da.dataPlayer.gold;
		BattleRecord = da.dataPlayer.timescore;
		BattleWin = da.dataPlayer.wincount;
		PKScore = da.dataPlayer.PKscore;
		PKWinCount = da.dataPlayer.PKwincount;
		PKRank = da.dataPlayer.PKrank;
		// The classic record and star count keep the larger of the local and server values, so a
		// lower server value never overwrites local progress.
		ClassicRecord = ClassicRecord>da.dataPlayer.score?ClassicRecord:da.dataPlayer.score;
		ClassisStarNum = ClassisStarNum>da.dataPlayer.popstar?ClassisStarNum:da.dataPlayer.popstar;
		PicShareCount = da.dataPlayer.picsharecount;
		VidShowCount = da.dataPlayer.videocount;
		// int.Parse throws if skintrial or trialtime are not numeric, which stops the rest of
		// PlayerInit.
		SkinTrialID = int.Parse(da.skintrial);
		TrialTime = int.Parse(da.trialtime);
        GameEventManager.TriggerNewPlayer();
	}

    IEnumerator SetHeadIm(DataArgs da)
    {
        if (string.IsNullOrEmpty(da.dataPlayer.userid))
        {
            HeadImage = null;
        }
        else
        {
            // Polls once per frame until the image arrives; if it never does, the coroutine keeps
            // waiting.
            while (da.dataPlayer.headImage == null)
            {
                yield return 1;
            }
            if (!string.IsNullOrEmpty(UserID))
            {
                HeadImage = da.dataPlayer.headImage;
            }
        }
    }

	/// <summary>
	/// Builds a hexagon of side Length into MapArray, or into AIMapArray when AIMap is set; the
	/// other array is left alone. Each cell gets its row, column, board array and rh before
	/// SetArround. With Length 4 the rows hold 4,5,6,7,6,5,4 cells, 37 in all.
	/// </summary>
	public void CreatMap(Vector3 center, RandomHex rh, Transform MapCollection = null, bool AIMap = false)
	{
		if(AIMap)
		{
			AIMapArray = new Map[Length*2-1][];
		}
		else
		{
			MapArray = new Map[Length*2-1][];
		}
		// Offsets the top-left cell so the board centres on center. With Length 4 and Clearance
		// 0.85 it sits 1.275 left and 2.18 up. The middle row then starts 2.55 left at center.y
		// and spans 5.1, so it is centred.
		Vector3 MapCenterTogether = center + new Vector3(-(Length-1) / 2.0f * Clearance, Clearance / 2.0f * 1.71f * (Length-1), 0);
		for(int i = 0; i < Length*2-1; i++)
		{
			// Upper rows, up to the middle row, widen by one cell per row and shift half a cell
			// left each step.
			if(i < Length)
			{
				if(AIMap)
				AIMapArray[i] = new Map[Length+i];
				else
					MapArray[i] = new Map[Length+i];
				
				for(int j = 0; j < i+Length; j++)
				{
					target = new Vector3(
						MapCenterTogether.x - Clearance/2.0f * i + Clearance * j,
						MapCenterTogether.y - i * Clearance/2.0f * 1.71f,
						MapCenterTogether.z
						);
					if(AIMap)
					{
						AIMapArray[i][j] = Instantiate(MapPrefab, target, Quaternion.identity);
						AIMapArray[i][j].transform.parent = MapCollection;
						AIMapArray[i][j].Vertical = i;
						AIMapArray[i][j].Horizontal = j;
						AIMapArray[i][j].MapArray = AIMapArray;
						AIMapArray[i][j].rh = rh;
						AIMapArray[i][j].SetArround();
					}
					else
					{
						MapArray[i][j] = Instantiate(MapPrefab, target, Quaternion.identity);
						MapArray[i][j].transform.parent = MapCollection;
						MapArray[i][j].Vertical = i;
						MapArray[i][j].Horizontal = j;
						MapArray[i][j].MapArray = MapArray;
						MapArray[i][j].rh = rh;
						MapArray[i][j].SetArround();
					}
					// Records the leftmost cell of the middle row; the lower rows are placed
					// relative to it.
					if(i == Length - 1 && j == 0)
					{
						target2 = target;
					}
				}
			}
			else
			{
				// Lower rows narrow by one cell per row and shift half a cell right each step from
				// target2.
				if(AIMap)
					AIMapArray[i] = new Map[3*Length-2-i];
				else
					MapArray[i] = new Map[3*Length-2-i];
				for(int j = 0; j < 3*Length-2-i; j++)
				{
					target = new Vector3(
						target2.x + Clearance / 2.0f * (i+1-Length) + Clearance * j,
						target2.y - (i+1-Length) * Clearance/2.0f * 1.71f,
						MapCenterTogether.z
						);
					if(AIMap)
					{
						AIMapArray[i][j] = Instantiate(MapPrefab, target, Quaternion.identity);
						AIMapArray[i][j].transform.parent = MapCollection;
						AIMapArray[i][j].Vertical = i;
						AIMapArray[i][j].Horizontal = j;
						AIMapArray[i][j].MapArray = AIMapArray;
						AIMapArray[i][j].rh = rh;
						AIMapArray[i][j].SetArround();
					}
					else
					{
						MapArray[i][j] = Instantiate(MapPrefab, target, Quaternion.identity);
						MapArray[i][j].transform.parent = MapCollection;
						MapArray[i][j].Vertical = i;
						MapArray[i][j].Horizontal = j;
						MapArray[i][j].MapArray = MapArray;
						MapArray[i][j].rh = rh;
						MapArray[i][j].SetArround();
					}
				}
			}
		}
	}

	public static SceneName CurrentScene
	{
		// The stack's top is the current scene; an empty SceneList throws, and LastScene needs at
		// least two entries.
		get{return SceneList[SceneList.Count - 1];}
	}

	public static SceneName LastScene
	{
		get{return SceneList[SceneList.Count - 2];}
	}

	public void ChangeTo(SceneName scenename)
	{
		NextScene = scenename;
		StartCoroutine(ChangeScene());
	}

	IEnumerator ChangeScene()
	{
		UICamera.GetComponent<Animation>().Play("ChangeScene");
		yield return new WaitForSeconds(0.5f);
		// The transition animation is frozen mid-play while scenes swap, then resumed from the same
		// point.
		float changeSceneTime = UICamera.GetComponent<Animation>()["ChangeScene"].time;
		UICamera.GetComponent<Animation>().Stop("ChangeScene");
		// Listeners clear first, then every panel is hidden and the stack emptied, so the next
		// scene starts as the only entry.
		GameEventManager.TriggerClearAll();
		CloseAll();
		OpenScene(NextScene);
		yield return new WaitForSeconds(0.25f);
		UICamera.GetComponent<Animation>()["ChangeScene"].time = changeSceneTime;
		UICamera.GetComponent<Animation>().Play("ChangeScene");
	}
	
	public void OpenScene(SceneName scenename)
	{
		// Each newly opened scene sits 2 units further along negative Z than the one below: the
		// first at 0, the second at -2. Input is blocked for 0.5 seconds while it opens.
		SceneList.Add(scenename);
		Scenes[(int)scenename].transform.SetPositionZ(-SceneList.Count*2+2);
		StartCoroutine(CantClick(0.5f));
		Scenes[(int)scenename].SetActive(true);
	}
	
	IEnumerator CantClick(float t)
	{
		NoClick.SetActive(true);
		yield return new WaitForSeconds(t);
		NoClick.SetActive(false);		
	}

	public void CloseScene(SceneName scenename)
	{
		// Remove drops only the first matching entry, so a scene opened twice stays in the stack
		// once.
		SceneList.Remove(scenename);
		if(Scenes[(int)scenename] != null)
		Scenes[(int)scenename].SetActive(false);
	}

	public void CloseAll()
	{
		SceneList.Clear();
		foreach(GameObject g in Scenes)
		{
		    if (g != null)
		    {
                g.SetActive(false);
		    }
		}
	}

	public static Dictionary<string, Sprite> HeadSprites = new Dictionary<string, Sprite>();
	public void GetHeadImage(Player p, string size)
	{
		StartCoroutine(p.getHeadImage(size));
	}

	public static Sprite Get(string p)
	{
		Sprite _sprite = null;
		HeadSprites.TryGetValue (p, out _sprite);
		return _sprite;
	}

	/// <summary>
	/// The first sprite stored for a key is kept; later calls with the same key are ignored.
	/// </summary>
	public static void Set(string p, Sprite sp)
	{
		Sprite _sprite;
		if (!HeadSprites.TryGetValue (p, out _sprite))
		{
			HeadSprites [p] = sp;
		}
	}

	void Update()
	{
        if (_escapeCount > 0)
        {
            _escapeCount -= Time.deltaTime;
        }
        else
        {
            _escapeCount = 0f;
        }

        if (SceneList.Contains(SceneName.Login))
		{
			changeLoginOver = false;
		}
		// Escape, which is also the Android back button in Unity, quits through TJApp on every
		// press.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
		    TJApp.Quit();
		}
	}

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            PauseTime = DateTime.Now;
        }
        else
        {
            // On resume during a battle, a pause of a minute or more ends the game as a loss.
            // Shorter pauses get 15 seconds of grace, and the rest is charged to LeftConnectTime.
            // For example, a 40 second pause with 30 seconds left leaves 5, while 50 seconds ends
            // it.
            if (SceneList.Contains(SceneName.Battle))
            {
                SpendTime = DateTime.Now - PauseTime;
                int Second = Mathf.Max(0, SpendTime.Seconds - 15);
                if (SpendTime.Days > 0 || SpendTime.Hours > 0 || SpendTime.Minutes > 0 || Second >= BattleCtrl.LeftConnectTime)
                {
                    BattleCtrl.Instance.GameOver(false);
                }
                else
                {
                    BattleCtrl.LeftConnectTime -= Second;
                }
            }
        }
    }

    private void DailyInit()
    {
        // The default is today, so on first run nothing resets and no day is stored. Later, a
        // change of day-of-month clears the DoubleScore flag.
        if (DateTime.Now.Day != PlayerPrefs.GetInt("Day", DateTime.Now.Day))
        {
            PlayerPrefs.SetInt("Day", DateTime.Now.Day);
            PlayerPrefs.DeleteKey("DoubleScore");
        }
    }

    void FontInit()
    {
        TextAsset targetFile = Resources.Load("chinese") as TextAsset;
        // Puts every character of the "chinese" text asset into the dynamic font's texture up
        // front, so those glyphs need no rasterising while text is shown.
        this.mFont.RequestCharactersInTexture(targetFile.ToString());
    }

    public static string RandomMyName()
    {
        return "guest" + UnityEngine.Random.Range(10000, 99999);
    }

    public static void Buy(int coin, Action doAction)
    {
        // Short of coins, tip 5 shows and the action is skipped. Otherwise the coins are taken
        // first, which raises the CoinNum event, and then the action runs; a null action is
        // allowed.
        if (CoinNum < coin)
        {
            Instance.Tips.SetText(5);
            return;
        }
        CoinNum -= coin;
        if (doAction != null)
        {
            doAction();
        }
    }

    void CloseDetailGiftPop()
    {
        GameManager.Instance.CloseScene(GameManager.SceneName.GiftDetail);
    }

	static bool isNoAd = false;
	public static bool IsNoAd
	{
		get
		{
			// Stored values other than 0 or 1 leave the cached field as it was.
			if(PlayerPrefs.GetInt("noad", 0) == 0)
			{
				isNoAd = false;
			}
			else if(PlayerPrefs.GetInt("noad", 0) == 1)
			{
				isNoAd = true;
			}
			return isNoAd;
		}
		set
		{
			isNoAd = value;
			if (isNoAd)
			{
				PlayerPrefs.SetInt("noad", 1);
			}
			else
			{
				PlayerPrefs.SetInt("noad", 0);
			}
		}
	}

    /// <summary>
    /// Worked out once, when the class first loads, as the width/height ratio over a fixed
    /// constant, never below 1. For example, 1080x1920 gives 0.887, which is raised to 1.
    /// </summary>
    public static float ScreenFit = Mathf.Max((float)Screen.width / Screen.height / 0.63380283f, 1);

	/// <summary>
	/// The stored value that changed, as TriggerCheckData reports it.
	/// </summary>
	public enum DataID
	{
		CurrentScore,
		RubbishNum,
		ClassicRecord,
		OpponentScore,
		ClassisStarNum,
		CurrentStarNum,
		HeadImage,
		CoinNum,
		MyName,
		BattleRecord,
		BattleWin,
		MyCity,
		MyGender,
		ClassicRank,
        BattleRank,
		PKScore,
		PKWinCount,
		PKRank,
		MyAge
	}

	/// <summary>
	/// Each value is cast to int to index the Scenes array, so the order here must match that
	/// array.
	/// </summary>
	public enum SceneName : int
	{
		Title,
		Classic,
		Battle,
		Finish,
		Rank,
		DataScene,
		Skin,
		Loading,
		ShareUrl,
		VersionInfo,
		Shop,
		Login,
		Exit,
		GiftDetail,
        ReLogin,
		Exchange
	}
}

/// <summary>
/// Holds one parsed server response. Many of its fields are strings, and callers such as PlayerInit
/// parse them.
/// </summary>
public class DataArgs 
{
	public Dictionary<string,object> Data;
	public Player dataPlayer = new Player();
	public List<Player> Ranks = new List<Player>();
	public string pricecount;
	public string sharegold;
	public string sharetotalgold;
	public string sharereward;
	public string trialtime;
	public string skintrial;

	public string dailygiftnum;
	public string dailygifttime;

	public string firstlink;

	public DataArgs()
	{
	}

	/// <summary>
	/// Hands this whole response to dataPlayer.SetData, which fills the player from it.
	/// </summary>
	public void CheckData()
	{
		dataPlayer.SetData(this);
	}
}
