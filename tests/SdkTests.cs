/*
 * Checks the stub SDK layer: callbacks registered under TJ.DevKit event names firing on VELMENEX
 * events, config module switches and online parameters, test-price billing, and statistics events
 * written as JSON to the error stream that Logged counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    [Fact]
    public void CallbacksAddedUnderTheGameNamesRunOnTheSdkEvents()
    {
        List<string> ran = new List<string>();
        TJAds.Param p = new TJAds.Param();
        // A key can hold more than one callback. ShowReward fires the reward callback and then
        // both close callbacks in the order they were added. The no-ad callback runs only when its
        // VELMENEX event is run directly.
        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () => ran.Add("reward"));
        p.cbi.Add(TJ.DevKit.EventType.关闭, () => ran.Add("close"));
        p.cbi.Add(TJ.DevKit.EventType.关闭, () => ran.Add("close2"));
        p.cbi.Add(TJ.DevKit.EventType.没有广告, () => ran.Add("noad"));
        TJAds.ShowReward(p);
        Assert.Equal(new[] { "reward", "close", "close2" }, ran);
        p.cbi.Run(VELMENEX.EventType.NoAd);
        Assert.Equal("noad", ran[3]);
    }

    [Fact]
    public void ConfigModuleStatesAndOnlineParams()
    {
        Assert.True(TJCfg.config);
        Assert.True(TJCfg.adOpen);
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        // Only the exact "off" turns a module off; "Off" leaves hutui on.
        TJCfg.SetModuleState("gdt", "off");
        TJCfg.SetModuleState("hutui", "Off");
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.hutui));

        // For the duplicate key "a" the later value, 2, is kept, and numbers come back as long.
        // Text that is not JSON gives an empty dictionary.
        TJCfg.onlineParam = "[{\"key\":\"a\",\"value\":1},{\"key\":\"a\",\"value\":2},{\"key\":\"b\",\"value\":\"x\"}]";
        Dictionary<string, object> param = TJCfg.GetOnlineParam<Dictionary<string, object>>();
        Assert.Equal(2L, param["a"]);
        Assert.Equal("x", param["b"]);
        TJCfg.onlineParam = "not json";
        Assert.Empty(TJCfg.GetOnlineParam<Dictionary<string, object>>());
        TJCfg.onlineParam = null;

        bool ran = false;
        // WaitForData runs its callback at once, since the config is already loaded.
        TJCfg.WaitForData(() => ran = true);
        Assert.True(ran);
    }

    [Fact]
    public void TestPriceReplacesOnlyAPositivePriceAndBillingAnswersUnpaid()
    {
        TJIap.Param p = new TJIap.Param();
        p.product.price = 2;
        bool unpaid = false;
        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () => unpaid = true);
        // With testPrice 0 the price of 2 stays. The stub billing answers with the no-reward
        // event.
        TJIap.Purchase(p);
        Assert.Equal(2, p.product.price);
        Assert.True(unpaid);
        // A positive testPrice replaces the product price. It is reset to 0 afterwards so later
        // tests see the normal price.
        TJCfg.testPrice = 0.01f;
        TJIap.Purchase(p);
        TJCfg.testPrice = 0;
        Assert.Equal(0.01f, p.product.price);
    }

    [Fact]
    public void StatisticsEventsAreLoggedAsJson()
    {
        // Event logs every parameter field, using zeros and an empty dic for defaults. EventEnd
        // logs its own marker along with the given id and amount.
        TJGsa.Event("Next");
        TJGsa.EventEnd(new TJGsa.Param { id = "normal_mode", amount = 2 });
        Assert.Equal(1, Logged("{\"id\":\"Next\",\"cash\":0.0,\"coin\":0.0,\"amount\":0,\"price\":0.0,\"source\":0,\"dic\":{}}"));
        Assert.Equal(1, Logged("GSA.EventEnd"));
        Assert.Equal(1, Logged("\"id\":\"normal_mode\",\"cash\":0.0,\"coin\":0.0,\"amount\":2"));
    }
}
