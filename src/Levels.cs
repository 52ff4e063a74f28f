/*
 * Level data and scene loading. sdLevelInfo reads Data/Level once into a static array when the
 * type is first used, and keeps the current level id in a static field set through SetCurLevelId.
 * ResourceMgr loads prefabs and scenes by path; the remaining classes are small holders.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResourceMgr
{
    public GameObject LoadEffect(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    public void LoadLevel(string path)
    {
        SceneManager.LoadScene(path);
    }
}

/// <summary>
/// One row of the level table Data/Level; levelProp holds its "Scene".
/// </summary>
public class sdLevelInfo
{
    /// <summary>
    /// Columns are id, crystal and scene name; a bad row throws on first use of sdLevelInfo.
    /// </summary>
    public static sdLevelInfo[] levelInfos = ToolsExtend.ReadTable("Data/Level").Select(r => new sdLevelInfo
    {
        levelID = int.Parse(r[0]),
        crystal = int.Parse(r[1]),
        levelProp = new Hashtable { { "Scene", r[2] } },
    }).ToArray();

    public static int curLevelId;

    public int levelID;
    public int crystal;
    public Hashtable levelProp;

    public static void SetCurLevelId(int id)
    {
        curLevelId = id;
    }
}

public static class sdLevelMsg
{
    public static void OnMessage_SCID_LEVEL_ACK_Offline(int levelId)
    {
        Debug.Log("level " + levelId + " entered");
    }
}

public class LevelScoreManager
{
    public int score;

    public void Reset()
    {
        score = 0;
    }
}

public class sdGlobalDatabase
{
    public Hashtable globalData = new Hashtable();
}
