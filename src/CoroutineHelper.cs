using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A hidden runner for waits started by code that is not a MonoBehaviour.
/// </summary>
public class CoroutineHelper : MonoBehaviour
{
    private static CoroutineHelper runner;

    public static void StartYieldWaitSecondsCallback(float seconds, Action callback)
    {
        if (!runner)
            runner = new GameObject("CoroutineHelper").AddComponent<CoroutineHelper>();
        runner.StartCoroutine(WaitSeconds(seconds, callback));
    }

    private static IEnumerator WaitSeconds(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
