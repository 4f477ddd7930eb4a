using System;
using System.Collections.Generic;

namespace VELMENEX
{
    /// <summary>
    /// What the native side reports about a request.
    /// </summary>
    public enum EventType
    {
        Reward,
        NoReward,
        Show,
        Close,
        NoAd
    }

    /// <summary>
    /// The callbacks of one request, run by the event that the native side reports.
    /// </summary>
    public class CallbackInfo
    {
        private Dictionary<EventType, Action> actions = new Dictionary<EventType, Action>();

        public void Add(EventType type, Action action)
        {
            Action old;
            actions.TryGetValue(type, out old);
            actions[type] = old + action;
        }

        public void Run(EventType type)
        {
            Action action;
            if (actions.TryGetValue(type, out action) && action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// Keeps callback sets under keys, so only the key crosses to native code.
    /// </summary>
    public static class CallbackManager
    {
        private static Dictionary<string, CallbackInfo> callbacks = new Dictionary<string, CallbackInfo>();
        private static int lastKey = 0;

        public static string Set(CallbackInfo cbi)
        {
            string key = (++lastKey).ToString();
            callbacks[key] = cbi;
            return key;
        }
    }
}
