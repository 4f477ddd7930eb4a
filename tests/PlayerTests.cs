/*
 * Checks GameManager's player logic: PlayerInit filling the profile from a DataArgs shaped like
 * server data, ranks looked up in DataManager's lists, coin purchases, the battle pause rule, skin
 * selection and the forms values take in PlayerPrefs. Each test runs on its own prefs file. A
 * short host.Wait lets the work that PlayerInit starts run to the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The numbers are boxed as long, the form a JSON decoder gives, and the account and user id
    /// vary from test to test.
    /// </summary>
    static DataArgs Profile(string account, string userid)
    {
        DataArgs da = new DataArgs
        {
            Data = new Dictionary<string, object>
            {
                { "accountid", account }, { "userid", userid }, { "nickname", "阿明" }, { "gender", 1L }, { "skinlist", 9L },
                { "selectskin", 8L }, { "age", 20L }, { "gold", 50L }, { "score", 200000L }, { "popstar", 4L },
                { "PKscore", 900L }, { "PKwincount", 6L }, { "PKrank", 300L }, { "scorerank", 700L }
            },
            skintrial = "0",
            trialtime = "0"
        };
        // CheckData runs before the profile is used, as the game's data path runs it.
        da.CheckData();
        return da;
    }

    [Fact]
    public void PlayerInitFillsTheProfileWithRanksAndTakesThePkRecheck()
    {
        PlayerPrefs.SetInt("PKPunish", 30);
        host.Game.PlayerInit(Profile("000", "u1"));
        Assert.Equal("阿明", GameManager.MyName);
        Assert.Equal(50, GameManager.CoinNum);
        // selectskin 8 maps to SkinID 3, as in the skin test.
        Assert.Equal(3, GameManager.SkinID);
        Assert.Equal(200000, GameManager.ClassicRecord);
        // The rank is one more than the index of the first list entry whose score is below the
        // record.
        Assert.Equal(DataManager.CPList.FindIndex(p => 200000 > p.score) + 1, GameManager.ClassicRank);
        Assert.True(GameManager.ClassicRank < 500);
        Assert.Equal(900, GameManager.PKScore);
        Assert.Equal("u1", GameManager.UserID);
        // For account "000" the machine account id stays empty, while "777" in the next test is
        // stored.
        Assert.Equal("", GameManager.MachineAccountID);

        // After 0.1 s the PK recheck has run: PKScore rises from 900 to 1030, PKPunish is removed,
        // and a head image is set for the non-empty user id.
        host.Wait(0.1f);
        Assert.Equal(1030, GameManager.PKScore);
        Assert.Equal(6, GameManager.PKWinCount);
        Assert.False(PlayerPrefs.HasKey("PKPunish"));
        Assert.NotNull(GameManager.HeadImage);
    }

    [Fact]
    public void PlayerInitOfAnotherAccountDropsThePunishAndKeepsTheHigherRecord()
    {
        // A stored record of 300000 beats the profile's 200000 and is kept.
        GameManager.ClassicRecord = 300000;
        PlayerPrefs.SetInt("PKPunish", 30);
        host.Game.PlayerInit(Profile("777", ""));
        host.Wait(0.1f);
        // For another account the punish key is deleted but PKScore stays at 900. With an empty
        // user id no head image is set.
        Assert.Equal(900, GameManager.PKScore);
        Assert.False(PlayerPrefs.HasKey("PKPunish"));
        Assert.Equal(300000, GameManager.ClassicRecord);
        Assert.Equal("777", GameManager.MachineAccountID);
        Assert.Null(GameManager.HeadImage);
    }

    [Fact]
    public void RanksMoveOnlyPastTheLastPlace()
    {
        // With rank 1000, a record of 144814 only equals the last entry's score and leaves the
        // rank alone. A record of 144815 beats it and moves the rank to 500.
        GameManager.ClassicRank = 1000;
        GameManager.ClassicRecord = 144814;
        Assert.Equal(1000, GameManager.ClassicRank);
        GameManager.ClassicRecord = 144815;
        Assert.Equal(500, GameManager.ClassicRank);
        // A PK score of 755 gives rank 488 and 5000 gives rank 1. A negative score is stored as 0.
        GameManager.PKScore = 755;
        Assert.Equal(488, GameManager.PKRank);
        GameManager.PKScore = 5000;
        Assert.Equal(1, GameManager.PKRank);
        GameManager.PKScore = -10;
        Assert.Equal(0, GameManager.PKScore);
    }

    [Fact]
    public void BuyTakesCoinsOnlyWhenThereAreEnough()
    {
        GameManager.CoinNum = 10;
        int bought = 0;
        // Buy takes 8 of 10 coins and runs the callback. A price of 5 against the 2 left runs
        // nothing and shows a tip.
        GameManager.Buy(8, () => bought++);
        Assert.Equal(2, GameManager.CoinNum);
        GameManager.Buy(5, () => bought++);
        Assert.Equal(1, bought);
        Assert.Equal(2, GameManager.CoinNum);
        Assert.Equal("金币不足", Tip);
    }

    [Fact]
    public void BattleScoresDamageAndAStayAwayCountsAfterFifteenSeconds()
    {
        Title();
        GameManager.Instance.OpenScene(GameManager.SceneName.Battle);
        BattleCtrl.LeftConnectTime = 30;
        GameManager.CurrentScore = 40;
        GameManager.OpponentScore = 25;
        // The HP values follow the scores: CurrentScore 40 shows as P2Hp 960 and OpponentScore 25
        // as P1Hp 975.
        Assert.Equal(960, BattleCtrl.Instance.P2Hp);
        Assert.Equal(975, BattleCtrl.Instance.P1Hp);

        Engine.Pause(true);
        // A 20 s pause counts only beyond 15 s: 30 − (20 − 15) = 25. A 61 s pause ends the battle.
        GameManager.PauseTime = DateTime.Now.AddSeconds(-20);
        Engine.Pause(false);
        Assert.Equal(25, BattleCtrl.LeftConnectTime);
        Assert.StartsWith("[Title > Battle]", host.Screen());

        Engine.Pause(true);
        GameManager.PauseTime = DateTime.Now.AddSeconds(-61);
        Engine.Pause(false);
        Assert.StartsWith("[Title > Battle > Finish]", host.Screen());
    }

    [Fact]
    public void SkinSelectionAndTrialEnd()
    {
        // Selected skin 8 gives SkinID 3, and 32 gives 0.
        GameManager.MySelectSkin = 8;
        Assert.Equal(3, GameManager.SkinID);
        GameManager.MySelectSkin = 32;
        Assert.Equal(0, GameManager.SkinID);

        // When a trial ends, skin 3 stays if its bit 8 is in MySkinList and falls back to 0 if
        // not.
        GameManager.MySkinList = 1 | 8;
        GameManager.SkinID = 3;
        GameManager.SkinTrialID = 0;
        Assert.Equal(3, GameManager.SkinID);
        GameManager.MySkinList = 1;
        GameManager.SkinTrialID = 0;
        Assert.Equal(0, GameManager.SkinID);
    }

    [Fact]
    public void StoredValuesKeepTheirForms()
    {
        // Names are stored as space-separated character codes and decoded when read.
        GameManager.MyName = "AB";
        Assert.Equal("65 66", PlayerPrefs.GetString("MyName"));
        Assert.Equal("AB", GameManager.MyName);

        GameManager.IsNoAd = true;
        // Any non-zero noad value, here 2, counts as ad-free, and 0 turns adverts back on.
        PlayerPrefs.SetInt("noad", 2);
        Assert.True(GameManager.IsNoAd);
        PlayerPrefs.SetInt("noad", 0);
        Assert.False(GameManager.IsNoAd);

        // Five shares give a reward of 10.
        GameManager.PicShareCount = 5;
        Assert.Equal(10, GameManager.ShareReward);
    }
}
