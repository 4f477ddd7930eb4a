using System;

namespace TJ.DevKit
{
    /// <summary>
    /// SDK events under the game's names, by the values of VELMENEX.EventType.
    /// </summary>
    public enum EventType
    {
        发放奖励 = VELMENEX.EventType.Reward,
        不发奖励 = VELMENEX.EventType.NoReward,
        曝光 = VELMENEX.EventType.Show,
        关闭 = VELMENEX.EventType.Close,
        没有广告 = VELMENEX.EventType.NoAd
    }
}

/// <summary>
/// 回调集合
/// </summary>
public class CallbackInfo : VELMENEX.CallbackInfo
{
    public void Add(TJ.DevKit.EventType type, Action action)
    {
        base.Add((VELMENEX.EventType)type, action);
    }
}
