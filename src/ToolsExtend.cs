using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class ToolsExtend
{
    /// <summary>
    /// Depth first search below parent; null when no child has that name.
    /// </summary>
    public static Transform FindChildByName(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = FindChildByName(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Rows of a tab separated table under Resources; lines starting with # are comments.
    /// </summary>
    public static List<string[]> ReadTable(string path)
    {
        return Resources.Load<TextAsset>(path).text.Split('\n')
            .Select(l => l.TrimEnd('\r'))
            .Where(l => l != string.Empty && !l.StartsWith("#"))
            .Select(l => l.Split('\t')).ToList();
    }

    public static void SetSpriteByName(this Image image, string atlas, string name)
    {
        image.sprite = Resources.Load<Sprite>(atlas + "/" + name);
    }
}

public static class HowinMonoUtil
{
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
            return;
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
            SetLayer(go.transform.GetChild(i).gameObject, layer);
    }
}

/// <summary>
/// The test log: lines are written only after Open.
/// </summary>
public static class HowinLog
{
    private static bool isOpen;

    public static void Open()
    {
        isOpen = true;
    }

    public static void Log(params object[] args)
    {
        if (isOpen)
            Debug.Log("[HowinLog] " + string.Join(" ", args));
    }
}
