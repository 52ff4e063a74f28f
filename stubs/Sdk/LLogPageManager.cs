// Plain stand-in for the analytics page log: it keeps the pages shown and logs them on Flush.
using System.Collections.Generic;
using UnityEngine;

public class LLogPageManager
{
    public static readonly LLogPageManager Instance = new LLogPageManager();

    readonly List<string> pages = new List<string>();

    public void RecordPage(string page, string extra) { pages.Add(extra == string.Empty ? page : page + ":" + extra); }

    public void Flush()
    {
        Debug.Log("LLogPageManager Flush " + string.Join(",", pages));
        pages.Clear();
    }
}
