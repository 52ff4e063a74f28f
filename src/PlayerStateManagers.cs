using UnityEngine;

/// <summary>
/// Red points of the role screen's attribute buttons, one stored flag a block.
/// </summary>
public class LTRoleAttrMgr
{
    public bool IsRoleBtnFlag()
    {
        return IsBtnFlag(RoleAttrBlock.Equip);
    }

    public bool IsWeanponBtnFlag()
    {
        return IsBtnFlag(RoleAttrBlock.Weapon);
    }

    public bool IsSkillBtnFlag()
    {
        return IsBtnFlag(RoleAttrBlock.Skill);
    }

    public void SetBtnFlag(RoleAttrBlock block, bool isOn)
    {
        PlayerPrefs.SetInt("RedPoint_" + block, isOn ? 1 : 0);
    }

    private bool IsBtnFlag(RoleAttrBlock block)
    {
        return PlayerPrefs.GetInt("RedPoint_" + block, 0) == 1;
    }
}

public class sdNewPetMgr
{
    public bool isInLevel;

    public int GetFirstPetLevel()
    {
        return 1;
    }

    public bool IsPetBtnFlag()
    {
        return PlayerPrefs.GetInt("PetBtnFlag", 0) == 1;
    }

    public void OnEnterLevel()
    {
        isInLevel = true;
    }
}

public class LTRookieGuideManager
{
    public int ForceGuideGroupIndex
    {
        get { return PlayerPrefs.GetInt("ForceGuideGroupIndex", 0); }
        set { PlayerPrefs.SetInt("ForceGuideGroupIndex", value); }
    }

    public bool GetShowGuideFlag(LTGuideID id)
    {
        return PlayerPrefs.GetInt("Guide_" + id, 0) == 1;
    }

    /// <summary>
    /// The forced guide runs on the role screen until group 3.
    /// </summary>
    public bool IsShowGuideInSelectUI()
    {
        return ForceGuideGroupIndex < 3;
    }
}

public class LTVipManager
{
    public bool IsVipPlayer()
    {
        return PlayerPrefs.GetInt("VipPlayer", 0) == 1;
    }
}

/// <summary>
/// Server switches; a new player is on a plain server that gives a random role.
/// </summary>
public class ServerDataManager
{
    public bool IsOperators
    {
        get { return PlayerPrefs.GetInt("Server_IsOperators", 0) == 1; }
    }

    public bool IsRandomRole()
    {
        return PlayerPrefs.GetInt("Server_RandomRole", 1) == 1;
    }
}

public class NewLevelManger
{
    public int iCurrentLevelIndex;

    public int LevelIndex
    {
        get { return PlayerPrefs.GetInt("LevelIndex", 0); }
    }
}
