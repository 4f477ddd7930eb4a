/*
 * Wraps the payment calls, logging each and forwarding its Param to VELMENEX.IAP.Api; Purchase
 * first replaces the product price with TJCfg.testPrice when that is above zero.
 */
using UnityEngine;

/// <summary>
/// 支付API
/// </summary>
public static class TJIap
{
    public class Param : VELMENEX.IAP.Param
    {
        public new CallbackInfo cbi
        {
            get
            {
                // Any stored value that is not a CallbackInfo, null included, is replaced by a new
                // one, so reading cbi never yields null.
                if (!(base.cbi is CallbackInfo))
                {
                    base.cbi = new CallbackInfo();
                }

                return base.cbi as CallbackInfo;
            }
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="param"></param>
    public static void Purchase(Param param)
    {
        Debug.LogWarning("TJIap.Purchase");
        if(TJCfg.testPrice > 0)
        {
            // This writes into the caller's product object, so e.g. with testPrice 0.01 the
            // product keeps price 0.01 after the call.
            param.product.price = TJCfg.testPrice;
        }
        VELMENEX.IAP.Api.Purchase(param);
    }

    /// <summary>
    /// 查询已购买商品
    /// </summary>
    /// <param name="param"></param>
    public static void QueryAll(Param param)
    {
        Debug.LogWarning("TJIap.QueryAll");
        VELMENEX.IAP.Api.QueryAll(param);
    }

    /// <summary>
    /// 消耗指定商品
    /// </summary>
    /// <param name="param"></param>
    public static void Consume(Param param)
    {
        Debug.LogWarning("TJIap.Consume");
        VELMENEX.IAP.Api.Consume(param);
    }
}
