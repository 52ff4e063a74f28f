// Plain stand-in for the analytics step logger: it logs each step.
using UnityEngine;

public class LStepLoggerManager
{
    public static readonly LStepLoggerManager Instance = new LStepLoggerManager();

    public void SendStep(int step) { Debug.Log("LStepLoggerManager SendStep " + step); }
}
