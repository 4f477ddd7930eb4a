/*
 * Holds app configuration: sync and ad-shield flags read from VELMENEX.CFG.Api, a per-module
 * on/off table filled through SetModuleState, a test price that TJIap.Purchase applies, and the
 * online parameter JSON that GetOnlineParam reshapes into a typed object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置API
/// </summary>
public static class TJCfg
{
    public enum ModuleType
    {
        hutui, wugan, lockscreen, gdt, yixin, taokouling
    }

    /// <summary>
    /// 服务器在线参数
    /// </summary>
    public static string onlineParam;

    // 渠道测试价格
    public static float testPrice = 0;

    /// <summary>
    /// States are raw strings keyed by module name; only the exact, case-sensitive value "off"
    /// disables a module, and a module never set counts as on.
    /// </summary>
    private static Dictionary<string, string> moduleStates = new Dictionary<string, string>();

    /// <summary>
    /// 是否已同步配置
    /// </summary>
    public static bool config
    {
        get
        {
            return VELMENEX.CFG.Api.synced;
        }
    }

    /// <summary>
    /// 是否开启广告
    /// </summary>
    public static bool adOpen
    {
        get
        {
            return !VELMENEX.CFG.Api.shield;
        }
    }

    public static bool GetModuleState(ModuleType type)
    {
        // Enum names are the keys, so ModuleType.gdt looks up "gdt".
        return GetModuleState(type.ToString());
    }

    public static bool GetModuleState(string type)
    {
        if(moduleStates.ContainsKey(type))
        {
            return moduleStates[type] != "off";
        }
        return true;
    }

    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }

    /// <summary>
    /// 获取在线参数对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetOnlineParam<T>() where T : new()
    {
        if (!string.IsNullOrEmpty(onlineParam))
        {
            try
            {
                Dictionary<object, object> dic = new Dictionary<object, object>();

                // onlineParam must be a JSON array of objects with key and value; e.g.
                // [{"key":"a","value":1},{"key":"a","value":2}] collapses to {"a":2}, the later
                // duplicate winning, which is then deserialized into T.
                var list = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<IDictionary>>(onlineParam);
                foreach (var item in list)
                {
                    dic[item["key"]] = item["value"];
                }
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(dic));
            }
            catch(System.Exception ex)
            {
                // Malformed JSON or a type mismatch is only logged, and the caller gets a
                // default-constructed T, as when onlineParam is null or empty.
                Debug.LogException(ex);
            }
        }
        return new T();
    }

    /// <summary>
    /// 等待数据
    /// </summary>
    /// <param name="action"></param>
    public static void WaitForData(System.Action action)
    {
        VELMENEX.CFG.Api.WaitSync(action);
    }
}
