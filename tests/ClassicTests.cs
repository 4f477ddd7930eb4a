/*
 * Drives the classic mode through the test host by tapping named UI objects, pressing keys and
 * advancing time, then checks GameManager state, PlayerPrefs, the screen text and the log of SDK
 * calls. Each test begins from the fresh start that GameTest makes. Classic() opens the round from
 * the title and closes the tutorial unless passed false. Several tests write GameManager
 * properties directly to reach a state, such as a score milestone or a star count, instead of
 * playing moves.
 */
using System.Linq;
using SixMap;
using UnityEngine;
using Xunit;

public class ClassicTests : GameTest
{
    [Fact]
    public void RoundStartsWithBannerLinkedBoardAndTutorialThatEndsForGood()
    {
        // Passing false leaves the tutorial open, so the first entry can be checked for it.
        Classic(false);
        Assert.Equal(1, Logged("ADS.ShowBanner"));
        // The rows differ in length and hold 37 cells in total.
        Assert.Equal(37, GameManager.MapArray.Sum(row => row.Length));
        // A corner cell, an edge cell, another corner and an inner cell have 3, 4, 3 and 6
        // neighbours.
        Assert.Equal(3, GameManager.MapArray[0][0].Arround.Count);
        Assert.Equal(4, GameManager.MapArray[0][1].Arround.Count);
        Assert.Equal(3, GameManager.MapArray[6][3].Arround.Count);
        Assert.Equal(6, GameManager.MapArray[3][3].Arround.Count);
        // These three checks test links between adjacent rows at columns 0 and 1, where the column
        // index shifts from one row to the next.
        Assert.Contains(GameManager.MapArray[4][0], GameManager.MapArray[3][0].Arround);
        Assert.Contains(GameManager.MapArray[3][1], GameManager.MapArray[4][0].Arround);
        Assert.Contains(GameManager.MapArray[2][0], GameManager.MapArray[3][1].Arround);
        Assert.Contains("Classic/Teach/Text: 把数字块拖到棋盘上", host.Screen());
        Assert.Equal(4, GameManager.MaxNum);

        // Closing the tutorial clears isNew and stores NewPlayer as 1, so the tutorial stays
        // hidden when classic is opened again later.
        Do("tap UICamera/Classic/Teach Btn_Close");
        Assert.DoesNotContain("Teach", host.Screen());
        Assert.False(GameManager.isNew);
        Assert.Equal(1, PlayerPrefs.GetInt("NewPlayer"));
        Do("tap UICamera/Classic Btn_Back");
        // Each wait lets the scene change finish; a tap made during a change is refused, as
        // ScreenTests shows.
        host.Wait(1);
        Do("tap UICamera/Title Btn_Classic");
        host.Wait(1);
        Assert.DoesNotContain("Teach", host.Screen());
    }

    [Fact]
    public void UnfinishedRoundIsThereAfterANewStart()
    {
        Classic();
        Do("tap UICamera/Classic Btn_Rubbish");
        // These setters must store their values, because Start() resets the static fields and
        // keeps only the prefs file.
        GameManager.CurrentScore = 250;
        GameManager.MaxNum = 5;

        Start();
        // The tutorial does not come back after the restart because NewPlayer was stored.
        Classic(false);
        Assert.Equal(250, GameManager.CurrentScore);
        Assert.Equal(5, GameManager.MaxNum);
        // After the restart the bin count reads 0, so the bin shows its advert prompt.
        Assert.Equal(0, GameManager.RubbishNum);
        Assert.Contains("BinAd/Text: 看广告补充垃圾桶", host.Screen());
        Assert.DoesNotContain("Teach", host.Screen());
    }

    [Fact]
    public void BinSpendsItsChargesRefillsByAdvertThenAsksToBuy()
    {
        // A new round's bin runs out after two taps, and neither tap shows an advert.
        Classic(false);
        Do("tap UICamera/Classic Btn_Rubbish");
        Do("tap UICamera/Classic Btn_Rubbish");
        Assert.Equal(0, GameManager.RubbishNum);
        Assert.Equal(0, Logged("ADS.ShowReward"));

        // Do returns the screen text, which now carries the bin's advert prompt because the count
        // is 0.
        Assert.Contains("BinAd/Text", Do("tap UICamera/Classic/Teach Btn_Close"));
        // With the bin empty, a tap plays a rewarded advert, refills the bin to 5 and raises
        // BuyRubbishNum to 1.
        Do("tap UICamera/Classic Btn_Rubbish");
        Assert.Equal(1, Logged("ADS.ShowReward"));
        Assert.Equal(5, GameManager.RubbishNum);
        Assert.Equal(1, GameManager.BuyRubbishNum);
        Assert.Contains("Bin/Text: 垃圾桶", host.Screen());

        for (int i = 0; i < 5; i++) Do("tap UICamera/Classic Btn_Rubbish");
        Assert.Equal(0, GameManager.RubbishNum);
        // At BuyRubbishNum 1 the next empty tap starts a purchase, which the stub billing answers
        // unpaid, so the count stays 0.
        Do("tap UICamera/Classic Btn_Rubbish");
        Assert.Equal(1, Logged("IAP.Purchase"));
        Assert.Equal("购买未完成", Tip);
        Assert.Equal(0, GameManager.RubbishNum);

        // At BuyRubbishNum 2 the bin refuses with a tip and starts no purchase, so the purchase
        // count stays 1.
        GameManager.BuyRubbishNum = 2;
        Do("tap UICamera/Classic Btn_Rubbish");
        Assert.Equal("本局垃圾桶次数已用完", Tip);
        Assert.Equal(1, Logged("IAP.Purchase"));

        // While bo_move is true a bin tap does nothing. The flag is static and Start() does not
        // reset it, so it is cleared before the assert so later tests are not affected.
        UIEvents.bo_move = true;
        GameManager.RubbishNum = 3;
        Do("tap UICamera/Classic Btn_Rubbish");
        UIEvents.bo_move = false;
        Assert.Equal(3, GameManager.RubbishNum);
    }

    [Fact]
    public void ScoreMilestonesPlayOneInterstitialAndSevenOpensTheStarPopupOnce()
    {
        Classic();
        // The score passes 500 and then 1000, and two interstitials are logged by 1010. Passing
        // 2000 adds none.
        GameManager.CurrentScore = 450;
        GameManager.CurrentScore = 520;
        GameManager.CurrentScore = 990;
        GameManager.CurrentScore = 1010;
        Assert.Equal(2, Logged("TJAds.ShowNormal"));
        GameManager.CurrentScore = 1950;
        GameManager.CurrentScore = 2050;
        Assert.Equal(2, Logged("TJAds.ShowNormal"));
        // The running score is written to ClassicScore as it changes.
        Assert.Equal(2050, PlayerPrefs.GetInt("ClassicScore"));

        // Reaching MaxNum 7 opens the star popup. After it is closed, reaching 7 again does not
        // reopen it, and NewPlayer moves to 2.
        GameManager.MaxNum = 7;
        Assert.Contains("StarEx/Text", host.Screen());
        Do("tap UICamera/Classic CloseStarE");
        GameManager.MaxNum = 7;
        Assert.DoesNotContain("StarEx", host.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("NewPlayer"));
    }

    [Fact]
    public void GameOverCountsDownThenShowsTheResultAndResetsTheRound()
    {
        Classic();
        GameManager.ClassisStarNum = 3;
        GameManager.CurrentStarNum = 2;
        GameManager.CurrentScore = 300;
        // Key S ends the round. The revival board counts down from 5.
        string screen = Do("key S");
        Assert.Contains("ResurrectionBoard/TRt: 5", screen);
        Assert.Contains("ResurrectionBoard/TRB: 想要获得更高的分数吗？", screen);
        host.Wait(2.5f);
        // 2.5 s later the counter reads 3 and the ring is about half full (checked to one
        // decimal).
        Assert.Contains("ResurrectionBoard/TRt: 3", host.Screen());
        Assert.Equal(0.5f, Find("UICamera/Classic/ResurrectionBoard/Circle").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        // By 5.1 s the countdown has run out and the result scene opens. The next 2.5 s let its
        // animation finish.
        host.Wait(2.6f);
        Assert.StartsWith("[Classic > Finish]", host.Screen());
        host.Wait(2.5f);
        screen = host.Screen();
        Assert.DoesNotContain("ResurrectionBoard", screen);
        Assert.Contains("ShareTexture/Score: 得分 300", screen);
        Assert.Contains("ShareTexture/Best: 最佳 300", screen);
        Assert.Contains("NewRecord/Text: 新纪录", screen);
        Assert.True(FinishCtrl.animFinished);
        Assert.Equal(300, GameManager.ClassicRecord);
        // ClassisStarNum starts at 3, CurrentStarNum is 2, and the result leaves ClassisStarNum at
        // 5.
        Assert.Equal(5, GameManager.ClassisStarNum);
        // The finished round clears the saved score, sets the saved bin count to 3 and logs one
        // normal_mode statistics event.
        Assert.Equal(0, PlayerPrefs.GetInt("ClassicScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("ClassicRubbishNum"));
        Assert.Equal(1, Logged("\"id\":\"normal_mode\""));

        // ReStart begins a round with score 0 and 3 bin charges.
        Do("tap UICamera/Finish ReStart");
        Assert.StartsWith("[Classic]", host.Screen());
        Assert.Equal(0, GameManager.CurrentScore);
        Assert.Equal(3, GameManager.RubbishNum);
        GameManager.CurrentScore = 100;
        Do("key S");
        // Now that the best is 300, a score of 100 makes the board show the gap: 300 − 100 = 200.
        Assert.Contains("ResurrectionBoard/TRB: 距离最佳得分还差200分", host.Screen());
    }

    [Fact]
    public void RevivalByAdvertClearsNineteenCellsAndIsOfferedOnce()
    {
        Classic();
        // Filling every cell sets up a full board for the revival.
        foreach (Map cell in GameManager.MapArray.SelectMany(row => row)) cell.Num = 1;
        GameManager.CurrentStarNum = 2;
        Do("key S");
        // Reviving through the advert empties 19 of the 37 cells, closes the board, stores
        // Resurrection as 0 and stores the star count 2 as LastStarNum.
        Do("tap UICamera/Classic/ResurrectionBoard Btn_Resurrection");
        Assert.Equal(19, GameManager.MapArray.SelectMany(row => row).Count(cell => cell.Num == 0));
        Assert.DoesNotContain("ResurrectionBoard", host.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("Resurrection"));
        Assert.Equal(2, PlayerPrefs.GetInt("LastStarNum"));
        // Six seconds on the round is still open, so the countdown did not carry on after the
        // revival.
        host.Wait(6);
        Assert.StartsWith("[Classic]", host.Screen());

        GameManager.CurrentStarNum = 3;
        // A second game over goes straight to the result without the revival board, and
        // ClassisStarNum ends at 3.
        Do("key S");
        Assert.StartsWith("[Classic > Finish]", host.Screen());
        Assert.Equal(3, GameManager.ClassisStarNum);
    }

    [Fact]
    public void ResultAgainAndBackReturnToTitle()
    {
        Classic();
        Do("key S");
        // Eight seconds covers the 5.1 s countdown and the 2.5 s result animation.
        host.Wait(8);
        Do("tap UICamera/Finish Btn_Again");
        host.Wait(1);
        Assert.StartsWith("[Title]", host.Screen());
        // Again returns to the title with bo_Matching set. Back also returns to the title, and
        // each exit removes the banner, giving two removals.
        Assert.True(TitleCtrl.bo_Matching);

        Do("tap UICamera/Title Btn_Classic");
        host.Wait(1);
        Do("key S");
        host.Wait(8);
        Do("tap UICamera/Finish Btn_Back");
        host.Wait(1);
        Assert.StartsWith("[Title]", host.Screen());
        Assert.Equal(2, Logged("ADS.RemoveBanner"));
    }

    [Fact]
    public void RatingPromptAsksWhileTheGameMayAndStartsTheWaitOnce()
    {
        Classic();
        Do("key S");
        host.Wait(8);
        // The first result asks for a rating, and Btn_Close hides the prompt.
        Assert.Contains("Rate/Text: 喜欢就给个好评吧", host.Screen());
        Do("tap UICamera/Finish Btn_Close");
        Assert.DoesNotContain("Rate/Text", host.Screen());

        Do("tap UICamera/Finish ReStart");
        Do("key S");
        host.Wait(8);
        // Rating logs one RateGame call, stores RateState 1 and leaves IsGame false. The prompt
        // does not appear on the next result.
        Do("tap UICamera/Finish Btn_Rate");
        Assert.DoesNotContain("Rate/Text", host.Screen());
        Assert.Equal(1, Logged("RateGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateState"));
        Assert.False(GameManager.IsGame());

        Do("tap UICamera/Finish ReStart");
        Do("key S");
        host.Wait(8);
        Assert.DoesNotContain("Rate/Text", host.Screen());
    }

    [Fact]
    public void RemoveAdvertsUnpaidShowsTipAndKeepsAdverts()
    {
        Classic();
        // The stub billing answers unpaid, so a tip shows and adverts stay on with the button
        // still present. The tip is gone within 2 s.
        Do("tap UICamera/Classic RemoveAD");
        Assert.Equal("购买未完成", Tip);
        Assert.False(GameManager.IsNoAd);
        Assert.Contains("RemoveAD/Text: 去广告", host.Screen());
        host.Wait(2);
        Assert.Null(Tip);
    }
}
