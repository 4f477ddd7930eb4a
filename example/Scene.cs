// The scene that the game's .unity file would hold, built by hand: MusicCtrl, UICamera with the
// sixteen screens of GameManager.SceneName (hidden, each with its controller and the children that
// its fields and lookups need), NoClick and Tips, and GameManager with its fields wired. Labels
// stand where the art would show a picture.
using System;
using System.Linq;
using SixMap;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole object tree by hand, with every root created inactive so that, under Unity's
/// rules, Awake and OnEnable of the added components wait until Build has filled their fields.
/// </summary>
public static class Scene
{
    public static GameManager Build()
    {
        GameObject music = Root("MusicCtrl");
        MusicCtrl mc = music.AddComponent<MusicCtrl>();
        mc.SESource = music.AddComponent<AudioSource>();
        mc.BGMSource = music.AddComponent<AudioSource>();
        // There are ten effect clips because MusicCtrl.Play indexes SE[id] and the title's BtnDown
        // plays id 9, so with fewer clips every button press would throw IndexOutOfRangeException.
        mc.SE = Enumerable.Range(0, 10).Select(i => new AudioClip()).ToArray();
        mc.BGM = new[] { new AudioClip() };

        GameObject camera = Root("UICamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();
        // Makes one inactive child per SceneName name. Enum.GetNames lists names in order of
        // value, so while the values run 0, 1, 2 … the array index equals (int)name, and Screen
        // below depends on that.
        GameObject[] scenes = Enum.GetNames(typeof(GameManager.SceneName)).Select(n => Child(camera, n, false)).ToArray();

        GameObject title = Screen(scenes, GameManager.SceneName.Title);
        title.AddComponent<TitleCtrl>();

        GameObject classicScreen = Screen(scenes, GameManager.SceneName.Classic);
        ClassicCtrl classic = classicScreen.AddComponent<ClassicCtrl>();
        // RandomHex is created inactive and given Text on the next line, because its OnEnable
        // deals a piece and writes into Text, so Text must be set before the Classic screen is
        // first shown.
        classic.rh = Add<RandomHex>(classicScreen, "RandomHex", false);
        classic.rh.Text = Label(classic.rh.gameObject, "Text");
        classic.HexCircle = Child(classicScreen, "HexCircle");
        classic.MapCollection = Child(classicScreen, "MapCollection").transform;
        classic.Teach = Add<TeachCtrl>(classicScreen, "Teach", false);
        classic.Teach.Text = Label(classic.Teach.gameObject, "Text");
        // A tap on this label with message Btn_Close goes up the parents to TeachCtrl, which ends
        // the tutorial.
        Label(classic.Teach.gameObject, "Btn_Close", "知道了");
        classic.StarEx = Child(classicScreen, "StarEx", false);
        Label(classic.StarEx, "Text", "合成出7就能获得星星");
        classic.RBAnim = Child(classicScreen, "RBAnim");
        classic.RBicon = Add<tk2dSprite>(classicScreen, "RBicon");
        // The order is fixed as 0 Bin, 1 BinBuy, 2 BinAd. BinBuy gets no label, so the screen dump
        // shows no line for it.
        classic.RBObj = new[] { Child(classicScreen, "Bin"), Child(classicScreen, "BinBuy"), Child(classicScreen, "BinAd") };
        Label(classic.RBObj[0], "Text", "垃圾桶");
        Label(classic.RBObj[2], "Text", "看广告补充垃圾桶");
        classic.removeAD = Child(classicScreen, "RemoveAD");
        Label(classic.removeAD, "Text", "去广告");
        classic.ResurrectionBoard = Child(classicScreen, "ResurrectionBoard", false);
        // TRt starts at 5 and TRB starts empty, and Host's dump skips a label whose text is null
        // or empty.
        classic.TRt = Label(classic.ResurrectionBoard, "TRt", "5");
        classic.TRB = Label(classic.ResurrectionBoard, "TRB");
        classic.Circle = Add<Image>(classic.ResurrectionBoard, "Circle");
        Label(classic.ResurrectionBoard, "Btn_Resurrection", "看广告复活");

        Screen(scenes, GameManager.SceneName.Battle).AddComponent<BattleCtrl>();

        GameObject finishScreen = Screen(scenes, GameManager.SceneName.Finish);
        FinishCtrl finish = finishScreen.AddComponent<FinishCtrl>();
        finish.board = Child(finishScreen, "Board");
        finish.tm = Label(finishScreen, "Text");
        finish.cover = Child(finishScreen, "Cover");
        finish.cover.AddComponent<Renderer>();
        // ShareTexture starts hidden along with NewRecord and Rate. Appear sets NewRecord from
        // ShareCtrl.bo_NewRecord and Rate from GameManager.IsGame.
        finish.ShareTexture = Add<ShareCtrl>(finishScreen, "ShareTexture", false);
        finish.ShareTexture.Score = Label(finish.ShareTexture.gameObject, "Score");
        finish.ShareTexture.Best = Label(finish.ShareTexture.gameObject, "Best");
        finish.ShareTexture.NewRecord = Child(finish.ShareTexture.gameObject, "NewRecord", false);
        Label(finish.ShareTexture.NewRecord, "Text", "新纪录");
        finish.ShareTexture.rateGo = Child(finish.ShareTexture.gameObject, "Rate", false);
        Label(finish.ShareTexture.rateGo, "Text", "喜欢就给个好评吧");
        finish.BattleBoard = Child(finishScreen, "BattleBoard", false);

        GameObject dataScreen = Screen(scenes, GameManager.SceneName.DataScene);
        DataScene data = dataScreen.AddComponent<DataScene>();
        data.Board1 = Child(dataScreen, "Board1", false);
        data.Board2 = Child(dataScreen, "Board2", false);
        data.EditorMode = Child(data.Board2, "EditorMode");
        Label(data.EditorMode, "Text", "完成");
        data.CommonMode = Child(data.Board2, "CommonMode");
        Label(data.CommonMode, "Text", "编辑");
        data.EditorName = Add<InputField>(data.Board2, "Name");
        data.NameMask = data.EditorName.gameObject.AddComponent<Mask>();
        data.EditorAge = Add<InputField>(data.Board2, "Age");
        data.Btn_Gender = Add<tk2dSprite>(data.Board2, "Gender");
        data.Btn_Gender.gameObject.AddComponent<BoxCollider>();

        Screen(scenes, GameManager.SceneName.Skin).AddComponent<SkinCtrl>();

        GameObject loadingScreen = Screen(scenes, GameManager.SceneName.Loading);
        Loading loading = loadingScreen.AddComponent<Loading>();
        loading.Loadim = Child(loadingScreen, "Loadim", false);
        Label(loading.Loadim, "Text", "加载中");
        loading.Cover = loadingScreen.AddComponent<SpriteRenderer>();

        GameObject login = Screen(scenes, GameManager.SceneName.Login);
        login.AddComponent<LoginCtrl>().GuestTip = Child(login, "GuestTip");
        Label(login, "StartGame", "开始游戏");

        GameObject exitScreen = Screen(scenes, GameManager.SceneName.Exit);
        ExitCtrl exit = exitScreen.AddComponent<ExitCtrl>();
        exit.tipboard = Child(exitScreen, "tipboard");
        // Scale zero keeps the dialog collapsed while the object stays active, so Host's dump
        // still lists its question text even before it grows.
        exit.tipboard.transform.localScale = Vector3.zero;
        Label(exit.tipboard, "Text", "确定要退出游戏吗？");

        GameObject gift = Screen(scenes, GameManager.SceneName.GiftDetail);
        gift.AddComponent<GiftDetailCtrl>();
        // These objects follow the nested path Canvas/Tips/coin, with num_t under coin and tip_t
        // under its parent Tips.
        GameObject tips = Child(Child(Child(gift, "Canvas"), "Tips"), "coin");
        Label(tips, "num_t");
        Label(tips.transform.parent.gameObject, "tip_t");

        GameObject gmObject = Root("GameManager");
        GameManager gm = gmObject.AddComponent<GameManager>();
        gm.Icon = new Sprite();
        gm.MapPrefab = Engine.Asset("Map").AddComponent<Map>();
        // There are five collections, one per SkinCtrl.SkinType value from Classic to Ice, and
        // each gets its data component on the same object.
        gm.Skin = Enumerable.Range(0, 5).Select(i => Engine.Asset("Skin" + i).AddComponent<tk2dSpriteCollection>()).ToArray();
        foreach (tk2dSpriteCollection skin in gm.Skin)
            skin.spriteCollection = skin.gameObject.AddComponent<tk2dSpriteCollectionData>();
        gm.UICamera = camera.GetComponent<Camera>();
        gm.Scenes = scenes;
        // NoClick starts hidden, and while it is active Host.Tap refuses every tap.
        gm.NoClick = Child(camera, "NoClick", false);
        gm.Tips = Add<TipsCtrl>(camera, "Tips");
        // The label is inactive with no text until TipsCtrl.SetText fills it and shows it for 1.5
        // seconds.
        gm.Tips.Text = Label(gm.Tips.gameObject, "Text", null, false);
        // DailyGift is a child of the Title screen, so it only shows while Title is open.
        gm.DailyGift = Child(title, "DailyGift");
        Label(gm.DailyGift, "Text", "每日礼包");
        gm.mFont = new Font();

        // The activation order wakes MusicCtrl first, then the camera tree, then GameManager, so
        // MusicCtrl.Instance is already set when GameManager's components wake. The screens stay
        // hidden because each was made inactive itself.
        music.SetActive(true);
        camera.SetActive(true);
        gmObject.SetActive(true);
        return gm;
    }

    static GameObject Root(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static GameObject Screen(GameObject[] scenes, GameManager.SceneName name)
    {
        return scenes[(int)name];
    }

    /// <summary>
    /// Unlike Root, Child defaults to active, so a child shows as soon as every parent above it is
    /// active.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        g.transform.parent = parent.transform;
        return g;
    }

    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    /// <summary>
    /// A null text is allowed, and Host.Texts lists a label only when its text is non-empty and its
    /// colour alpha is above zero.
    /// </summary>
    static TextMesh Label(GameObject parent, string name, string text = null, bool active = true)
    {
        TextMesh label = Add<TextMesh>(parent, name, active);
        label.text = text;
        return label;
    }
}
