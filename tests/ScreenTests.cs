/*
 * Checks screen flow through the host: the data loaded at start, the login-to-title change, scene
 * stacking, the profile editor, the exit dialog, the daily gift popup and the loading spinner. The
 * host's screen text begins with the scene stack in brackets, such as "[Title > DataScene]",
 * followed by "path: text" lines.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void StartsOnLoginWithItsDataAndStartGameLeadsToTitle()
    {
        // At start DataManager holds 500 classic and 500 battle ranking entries and a blocked-word
        // list.
        Assert.StartsWith("[Login]", host.Screen());
        Assert.Equal(500, DataManager.CPList.Count);
        Assert.Equal(144814, DataManager.CPList[499].score);
        Assert.Equal(756, DataManager.BPList[499].PKscore);
        Assert.Contains("管理员", DataManager.Sensitive);
        // A tap before the first second is refused with the host's note that the screen is still
        // changing.
        Assert.Contains("(the screen is still changing)", Do("tap UICamera/Login StartGame"));

        host.Wait(1);
        Do("tap UICamera/Login StartGame");
        // The login-to-title change finishes between 0.3 s and 0.8 s after the tap.
        host.Wait(0.3f);
        Assert.StartsWith("[Login]", host.Screen());
        host.Wait(0.5f);
        Assert.StartsWith("[Title]", host.Screen());
    }

    [Fact]
    public void OpenSceneStacksNearerTheCameraAndCloseSceneHidesIt()
    {
        Title();
        Do("tap UICamera/Title Btn_Data");
        Assert.StartsWith("[Title > DataScene]", host.Screen());
        // The opened scene sits at z −2, in front of the title, and CurrentScene and LastScene
        // follow the change.
        Assert.Equal(-2, Find("UICamera/DataScene").transform.position.z);
        Assert.Equal(GameManager.SceneName.DataScene, GameManager.CurrentScene);
        Assert.Equal(GameManager.SceneName.Title, GameManager.LastScene);

        host.Wait(1);
        Do("tap UICamera/DataScene Close");
        Assert.StartsWith("[Title]", host.Screen());
        // Closing removes the scene from the hierarchy, so Find returns null.
        Assert.Null(Find("UICamera/DataScene"));
    }

    [Fact]
    public void ProfileKeepsEditsAndRefusesABlockedName()
    {
        Title();
        Do("tap UICamera/Title Btn_Data");
        host.Wait(1);
        Do("tap UICamera/DataScene EditorClick");
        // In edit mode a name containing a blocked word is refused: the returned screen still
        // shows the old name, and a tip explains.
        Assert.Contains("[Title > DataScene]\n  Title/DailyGift/Text: 每日礼包\n  DataScene/Board2/EditorMode/Text: 完成\n  DataScene/Board2/Name: [拼拼酱]", Do("tap UICamera/DataScene/Board2/Name NameEditorEnd 我是管理员"));
        Assert.Equal("昵称含有敏感词，请重新输入", Tip);

        Do("tap UICamera/DataScene/Board2/Name NameEditorEnd 小王");
        Do("tap UICamera/DataScene/Board2/Age AgeEditorEnd 18");
        // Ending the age edit with no value keeps 18.
        Assert.Contains("Age: [18]", Do("tap UICamera/DataScene/Board2/Age AgeEditorEnd"));
        // After two gender toggles the gender is 2, which shows as sprite 8 after the restart.
        Do("tap UICamera/DataScene ChangeGender");
        Do("tap UICamera/DataScene ChangeGender");
        Do("tap UICamera/DataScene CheckClick");
        Do("tap UICamera/DataScene Close");
        Assert.Equal("小王", GameManager.MyName);
        Assert.Equal(18, GameManager.MyAge);
        Assert.Equal(2, GameManager.MyGender);

        // The restart keeps only prefs, so the profile shown is read from stored values.
        Start();
        Title();
        string screen = Do("tap UICamera/Title Btn_Data");
        Assert.Contains("Name: [小王]", screen);
        Assert.Contains("Age: [18]", screen);
        Assert.Contains("Gender: sprite 8", screen);
    }

    [Fact]
    public void ProfileDocumentsReachTheAppLayer()
    {
        Title();
        Do("tap UICamera/Title Btn_Data");
        host.Wait(1);
        // The two document buttons each make one call into the app layer.
        Do("tap UICamera/DataScene yhxy");
        Do("tap UICamera/DataScene yszc");
        Assert.Equal(1, Logged("APP.UserAgreement"));
        Assert.Equal(1, Logged("APP.PrivacyPolicy"));
    }

    [Fact]
    public void ExitDialogCancelsAfterItsAnimationAndExitQuits()
    {
        Title();
        Do("tap UICamera/Title Btn_Exit");
        host.Wait(1);
        // Cancel runs a closing animation: at 0.5 s the board's scale is 0 but the dialog is still
        // on the stack, and it is gone 0.2 s later.
        Do("tap UICamera/Exit Cancel");
        host.Wait(0.5f);
        Assert.Equal(0, Find("UICamera/Exit/tipboard").transform.localScale.x, 3);
        Assert.StartsWith("[Title > Exit]", host.Screen());
        host.Wait(0.2f);
        Assert.StartsWith("[Title]", host.Screen());

        Do("tap UICamera/Title Btn_Exit");
        host.Wait(0.3f);
        // An Exit message sent 0.3 s after opening does not quit, while the open animation is
        // still running. A tap at 0.8 s does.
        Find("UICamera/Exit").SendMessage("Exit");
        Assert.False(Engine.Quit);
        host.Wait(0.5f);
        Do("tap UICamera/Exit Exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Escape quits even on the login screen.
        Do("key Escape");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void DailyGiftShowsItsCoinsAndTimeAndCloses()
    {
        Title();
        // 125 s is shown as 02:05, that is 2 × 60 + 5. The static value is reset once it has been
        // read.
        GameManager.DailyGiftTime = 125;
        string screen = Do("tap UICamera/Title Btn_Gift");
        GameManager.DailyGiftTime = 0;
        Assert.Contains("num_t: X 15", screen);
        Assert.Contains("tip_t: 02:05分钟之后可领取15金币", screen);
        host.Wait(1);
        // The popup is closed by a message sent to the GameManager object.
        Assert.StartsWith("[Title]", Do("tap GameManager CloseDetailGiftPop"));

        // When DailyGiftNum is 8 the gift shows 0 coins and a come-back-tomorrow text.
        GameManager.DailyGiftNum = 8;
        screen = Do("tap UICamera/Title Btn_Gift");
        GameManager.DailyGiftNum = 1;
        Assert.Contains("num_t: X 0", screen);
        Assert.Contains("tip_t: 明天继续送金币!不见不散哦!", screen);
    }

    [Fact]
    public void LoadingSpinnerShowsAfterATenthAndTicks()
    {
        Title();
        GameManager.Instance.OpenScene(GameManager.SceneName.Loading);
        Loading loading = Find("UICamera/Loading").GetComponent<Loading>();
        // The spinner and its cover stay off for the first tenth of a second and are both on by
        // 0.35 s.
        Assert.False(loading.Loadim.activeSelf);
        host.Wait(0.05f);
        Assert.False(loading.Cover.enabled);
        host.Wait(0.3f);
        Assert.True(loading.Loadim.activeSelf);
        Assert.True(loading.Cover.enabled);
        Assert.Equal(0, loading.Loadim.transform.localEulerAngles.z % 30, 3);
        // The angle moves in steps of −30 degrees every tenth of a second and goes through 12
        // steps, one full turn in 1.2 s.
        Assert.Equal((int)(Time.time * 10 % 12) * -30f, loading.Loadim.transform.localEulerAngles.z, 3);
    }
}
