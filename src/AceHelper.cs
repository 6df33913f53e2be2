using System;
using System.Collections;
using UnityEngine;

public class AceHelper
{
    /// <summary>
    /// Coroutine for StartCoroutine: waits the given seconds of game time, then calls back.
    /// </summary>
    public static IEnumerator waitThenCallback(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
}
