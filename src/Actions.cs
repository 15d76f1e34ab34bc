using System;
using System.Collections;
using UnityEngine;

public static class Actions
{
    /// <summary>
    /// Waits the given seconds of game time, then calls the action.
    /// </summary>
    public static IEnumerator DelayCall(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
