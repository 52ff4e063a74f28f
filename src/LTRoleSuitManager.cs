/*
 * Reads the suit table once per manager instance and maps suit indexes onto it, with index 0 kept
 * for the bare character so index i reads list element i - 1. The stored suit index and the last
 * bought index live in PlayerPrefs. Suit music reuses one AudioSource made on first use, and
 * weapon matching and effect hiding look up weapon data through sdGameItemMgr.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// One row of the suit table Data/RoleSuit.
/// </summary>
public class SuitSimpleData
{
    /// <summary>
    /// Column 0: the id stored as owned and searched by GetSuitDataById, separate from the list
    /// index.
    /// </summary>
    public int suitId;
    public string suitName;
    /// <summary>
    /// Key into the Data/Pay table.
    /// </summary>
    public int payId;
    /// <summary>
    /// Compared with CurWeaponTID and used to look up the weapon's glow name.
    /// </summary>
    public int relevantWeaponID;
    public string ShowAniName;
    public string IdelAniName;
    public bool IsPerspectiveEffect;
    /// <summary>
    /// Parsed with the invariant culture, so "0.5" reads the same on any locale.
    /// </summary>
    public float EnterAniScaleTime;
    public string music;
    public int combat;
}

/// <summary>
/// The costume suits. Index 0 is the bare character (suit id -1, no data); index i is row i.
/// </summary>
public class LTRoleSuitManager
{
    /// <summary>
    /// Columns 0 to 9 are read in order; a short row or a non-number in a numeric column throws
    /// while the manager is built, on its first Singleton access.
    /// </summary>
    private List<SuitSimpleData> suits = ToolsExtend.ReadTable("Data/RoleSuit").Select(r => new SuitSimpleData
    {
        suitId = int.Parse(r[0]),
        suitName = r[1],
        payId = int.Parse(r[2]),
        relevantWeaponID = int.Parse(r[3]),
        ShowAniName = r[4],
        IdelAniName = r[5],
        IsPerspectiveEffect = r[6] == "1",
        EnterAniScaleTime = float.Parse(r[7], CultureInfo.InvariantCulture),
        music = r[8],
        combat = int.Parse(r[9]),
    }).ToList();

    /// <summary>
    /// Made once and reused, so a new suit's clip replaces the previous one on the same source.
    /// </summary>
    private AudioSource musicSource;

    public int CurRoleSuitIndex
    {
        // 0, the bare character, when nothing is stored.
        get { return PlayerPrefs.GetInt("CurRoleSuitIndex", 0); }
        set { PlayerPrefs.SetInt("CurRoleSuitIndex", value); }
    }

    public int GetRoleSuitCount()
    {
        // Counts table rows only, so valid indexes run from 0 to this count.
        return suits.Count;
    }

    public int GetRoleSuitIdByIndex(int index)
    {
        // With rows for ids 101 and 102, index 1 gives 101, index 2 gives 102 and index 0 gives
        // -1.
        return index == 0 ? -1 : suits[index - 1].suitId;
    }

    public SuitSimpleData GetSuitData(int index)
    {
        return index == 0 ? null : suits[index - 1];
    }

    public SuitSimpleData GetSuitDataById(int suitId)
    {
        // Linear search; null when no row has that id, as for -1.
        return suits.Find(s => s.suitId == suitId);
    }

    public int GetBuyLastSuitIndex()
    {
        return PlayerPrefs.GetInt("BuyLastSuitIndex", 0);
    }

    /// <summary>
    /// Remembers the stored suit as the last one bought.
    /// </summary>
    public void OnBuySuitCallBack()
    {
        PlayerPrefs.SetInt("BuyLastSuitIndex", CurRoleSuitIndex);
    }

    public void PlaySuitEnterMusic(int index)
    {
        SuitSimpleData suit = GetSuitData(index);
        if (!musicSource)
            musicSource = new GameObject("SuitMusic").AddComponent<AudioSource>();
        // The clip path is "Music/" plus the suit's music column, loaded from Resources on each
        // call.
        musicSource.clip = suit == null ? null : Resources.Load<AudioClip>("Music/" + suit.music);
        musicSource.Play();
    }

    /// <summary>
    /// True when the equipped weapon is the stored suit's weapon; never for the bare character.
    /// </summary>
    public bool IsCurWeaponMatchWithCurSuit()
    {
        SuitSimpleData suit = GetSuitData(CurRoleSuitIndex);
        return suit != null && suit.relevantWeaponID == Singleton<sdGameItemMgr>.Instance.CurWeaponTID;
    }

    public void HideSuitModelEffect(int suitId, GameObject model)
    {
        SuitSimpleData suit = GetSuitDataById(suitId);
        if (suit == null)
            return;
        string effectName = Singleton<sdGameItemMgr>.Instance.GetWeaponEffectName(suit.relevantWeaponID);
        // Only direct children of the dummy_right_weapon_at mount are checked, and a substring
        // match lets one glow name hide several children.
        Transform weapon = ToolsExtend.FindChildByName(model.transform, "dummy_right_weapon_at");
        for (int i = 0; i < weapon.childCount; i++)
        {
            if (weapon.GetChild(i).name.Contains(effectName))
                weapon.GetChild(i).gameObject.SetActive(false);
        }
    }
}
