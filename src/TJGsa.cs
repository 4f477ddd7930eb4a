using UnityEngine;

/// <summary>
/// 统计API
/// </summary>
public static class TJGsa
{
    /// <summary>
    /// Empty subclass so game code can name TJGsa.Param; it serialises the same fields as the
    /// shared statistics Param.
    /// </summary>
    public class Param : VELMENEX.GSA.Param
    {
    }

    /// <summary>
    /// 统计次数
    /// </summary>
    /// <param name="id">id</param>
    public static void Event(string id)
    {
        // Sends only the id; the other numbers stay 0 and dic stays empty.
        Event(new Param { id = id });
    }

    /// <summary>
    /// 统计次数
    /// </summary>
    /// <param name="param">参数</param>
    public static void Event(Param param)
    {
        VELMENEX.GSA.Api.Event(param);
    }

    /// <summary>
    /// 开始统计事件
    /// </summary>
    /// <param name="param">参数</param>
    public static void EventBegin(Param param)
    {
        VELMENEX.GSA.Api.EventBegin(param);
    }

    /// <summary>
    /// 结束统计事件
    /// </summary>
    /// <param name="param">参数</param>
    public static void EventEnd(Param param)
    {
        VELMENEX.GSA.Api.EventEnd(param);
    }

    /// <summary>
    /// 开始统计页面
    /// </summary>
    /// <param name="param">参数</param>
    public static void PageBegin(Param param)
    {
        VELMENEX.GSA.Api.PageBegin(param);
    }

    /// <summary>
    /// 结束统计页面
    /// </summary>
    /// <param name="param">参数</param>
    public static void PageEnd(Param param)
    {
        VELMENEX.GSA.Api.PageEnd(param);
    }

    /// <summary>
    /// 开始关卡
    /// </summary>
    /// <param name="param">参数</param>
    public static void LevelStart(Param param)
    {
        VELMENEX.GSA.Api.LevelStart(param);
    }

    /// <summary>
    /// 关卡完成
    /// </summary>
    /// <param name="param">参数</param>
    public static void LevelFinish(Param param)
    {
        VELMENEX.GSA.Api.LevelFinish(param);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    /// <param name="param">参数</param>
    public static void LevelFail(Param param)
    {
        VELMENEX.GSA.Api.LevelFail(param);
    }

    /// <summary>
    /// 付费统计
    /// </summary>
    /// <param name="param">参数</param>
    public static void Pay(Param param)
    {
        VELMENEX.GSA.Api.Pay(param);
    }

    /// <summary>
    /// 购买统计
    /// </summary>
    /// <param name="param">参数</param>
    public static void Buy(Param param)
    {
        VELMENEX.GSA.Api.Buy(param);
    }

    /// <summary>
    /// 消耗统计
    /// </summary>
    /// <param name="param">参数</param>
    public static void Use(Param param)
    {
        VELMENEX.GSA.Api.Use(param);
    }

    /// <summary>
    /// 奖励统计
    /// </summary>
    /// <param name="param">参数</param>
    public static void Bonus(Param param)
    {
        VELMENEX.GSA.Api.Bonus(param);
    }
}
