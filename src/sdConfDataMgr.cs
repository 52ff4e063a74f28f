/*
 * Two settings stores: sdConfDataMgr reads and writes PlayerPrefs under prefixed keys, and
 * GameSwitchData reads four numeric switches from a table once, when the class is first used.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Player settings and suit star levels, kept in PlayerPrefs.
/// </summary>
public class sdConfDataMgr
{
    public static sdConfDataMgr Instance()
    {
        return Singleton<sdConfDataMgr>.Instance;
    }

    public string GetSetting(string key)
    {
        // An unset key gives empty text.
        return PlayerPrefs.GetString("Setting_" + key, string.Empty);
    }

    public void SetSetting(string key, string value)
    {
        PlayerPrefs.SetString("Setting_" + key, value);
    }

    public int GetRoleStarLevel(int suitId)
    {
        return PlayerPrefs.GetInt("RoleStar_" + suitId, 0);
    }

    public void AddRoleStarLevel(int suitId)
    {
        // Read, then write: a stored 2 becomes 3, and an unset suit starts at 0, so its first call
        // stores 1.
        SetRoleStarLevel(suitId, GetRoleStarLevel(suitId) + 1);
    }

    public void SetRoleStarLevel(int suitId, int level)
    {
        PlayerPrefs.SetInt("RoleStar_" + suitId, level);
    }
}

/// <summary>
/// Game switches from the settings table Data/GameSwitch.
/// </summary>
public class GameSwitchData
{
    public static readonly GameSwitchData instance = new GameSwitchData();

    public int initCoin;
    public int initDiamond;
    public int roleCombat;
    public int starCombat;

    private GameSwitchData()
    {
        // Column 0 is the name and column 1 must parse as an int; a duplicate name or a missing
        // one of the four names throws while the static instance is built.
        var values = ToolsExtend.ReadTable("Data/GameSwitch").ToDictionary(r => r[0], r => int.Parse(r[1]));
        initCoin = values["initCoin"];
        initDiamond = values["initDiamond"];
        roleCombat = values["roleCombat"];
        starCombat = values["starCombat"];
    }
}
