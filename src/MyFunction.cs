using System;
using System.Collections;
using UnityEngine;

public static class MyFunction
{
    /// <summary>
    /// Runs the action after that many seconds, as a coroutine.
    /// </summary>
    public static IEnumerator DelayDo(Action action, float time)
    {
        yield return new WaitForSeconds(time);
        action();
    }
}
