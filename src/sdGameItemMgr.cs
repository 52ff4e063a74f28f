/*
 * Player inventory and ownership kept in PlayerPrefs, with Data/Item as the read-only catalogue.
 * sdGameItemMgr counts currencies and bag items and answers name and weapon questions from
 * catalogue rows; WeaponTemplateManager builds on it and treats a weapon as owned when its bag
 * count is above zero. LocalRecordMgr keeps owned suit ids as one comma joined string. sdItemMsg
 * applies incoming offline messages by writing through these managers and turning on the matching
 * red points.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Coins, diamonds and the bag, kept in PlayerPrefs; item names and weapon glows come from Data/Item.
/// A bag item's uid is its template id.
/// </summary>
public class sdGameItemMgr
{
    /// <summary>
    /// Columns: 0 template id, 1 name, 2 kind ("weapon" marks weapons), 3 optional glow effect
    /// name.
    /// </summary>
    private List<string[]> items = ToolsExtend.ReadTable("Data/Item");

    public int CurWeaponTID
    {
        get { return PlayerPrefs.GetInt("CurWeaponTID", 0); }
        set { PlayerPrefs.SetInt("CurWeaponTID", value); }
    }

    public void AddCoin(int count)
    {
        // A negative count subtracts, and nothing keeps the total at or above zero.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + count);
    }

    public void AddDiamond(int count)
    {
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + count);
    }

    public void AddItem(int tid, int count)
    {
        PlayerPrefs.SetInt("Bag_" + tid, PlayerPrefs.GetInt("Bag_" + tid, 0) + count);
    }

    public ulong getItemUIDByTID(int tid)
    {
        // ulong.MaxValue means not owned; with 2 of item 5 in the bag it returns 5.
        return PlayerPrefs.GetInt("Bag_" + tid, 0) > 0 ? (ulong)tid : ulong.MaxValue;
    }

    public string GetItemName(int tid)
    {
        return Row(tid)[1];
    }

    public string GetWeaponEffectName(int tid)
    {
        string[] row = Row(tid);
        // Empty text when the row is missing or has no fourth column.
        return row != null && row.Length > 3 ? row[3] : string.Empty;
    }

    public List<int> GetWeaponIds()
    {
        // Weapons in table order; GetWeaponIndexByTempId uses this order, so reordering the table
        // changes weapon indexes.
        return items.Where(r => r[2] == "weapon").Select(r => int.Parse(r[0])).ToList();
    }

    private string[] Row(int tid)
    {
        // Matches the id column as text, so "007" in the table would not match 7.
        return items.Find(r => r[0] == tid.ToString());
    }
}

public class WeaponTemplateManager
{
    public int CurWeaponIndex
    {
        get { return PlayerPrefs.GetInt("CurWeaponIndex", 0); }
        set { PlayerPrefs.SetInt("CurWeaponIndex", value); }
    }

    public bool IsGetWeaponByTid(int tid)
    {
        return Singleton<sdGameItemMgr>.Instance.getItemUIDByTID(tid) != ulong.MaxValue;
    }

    public int GetWeaponIndexByTempId(int tid)
    {
        // -1 when tid is not a weapon row.
        return Singleton<sdGameItemMgr>.Instance.GetWeaponIds().IndexOf(tid);
    }
}

/// <summary>
/// Owned suits, kept in PlayerPrefs as a comma separated list of ids.
/// </summary>
public class LocalRecordMgr
{
    public Hashtable getOwnDressSuits()
    {
        Hashtable suits = new Hashtable();
        // RemoveEmptyEntries makes an unset value give an empty table rather than one blank key.
        foreach (string id in PlayerPrefs.GetString("OwnDressSuits").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            suits[id] = true;
        return suits;
    }

    public void addOwnDressSuit(int suitId)
    {
        Hashtable suits = getOwnDressSuits();
        suits[suitId.ToString()] = true;
        // Keys are written in Hashtable order, not order of adding; adding an id already owned
        // leaves the set the same.
        PlayerPrefs.SetString("OwnDressSuits", string.Join(",", suits.Keys.Cast<string>()));
    }
}

/// <summary>
/// The offline handlers of the server's item messages.
/// </summary>
public static class sdItemMsg
{
    /// <summary>
    /// The worn suit's id, "-1" for none.
    /// </summary>
    public static string DressSuit
    {
        get { return PlayerPrefs.GetString("DressSuit", "-1"); }
    }

    public static void notifyDressItem(string sid, bool isShow)
    {
        PlayerPrefs.SetString("DressSuit", sid);
    }

    public static void msg_SCID_ROLE_DRESS_SUITENTER_NTF_Offline(int suitId)
    {
        TSingletonI<LocalRecordMgr>.Instance.addOwnDressSuit(suitId);
        // Each new suit turns the Equip red point on; LTRoleAttrUI turns it off when that block is
        // opened.
        Singleton<LTRoleAttrMgr>.Instance.SetBtnFlag(RoleAttrBlock.Equip, true);
    }

    public static void msg_SCID_ROLE_BAG_SINGLE_ENTER_NTF_Offline(int type, int tid, int count)
    {
        Singleton<sdGameItemMgr>.Instance.AddItem(tid, count);
        // A weapon lights both the Weapon and Skill points; other items only change their bag
        // count.
        if (Singleton<sdGameItemMgr>.Instance.GetWeaponIds().Contains(tid))
        {
            Singleton<LTRoleAttrMgr>.Instance.SetBtnFlag(RoleAttrBlock.Weapon, true);
            Singleton<LTRoleAttrMgr>.Instance.SetBtnFlag(RoleAttrBlock.Skill, true);
        }
    }

    public static void notifyEquipItem(string uid, int slot)
    {
        // One uid per slot; equipping into a used slot overwrites it.
        PlayerPrefs.SetString("Equip_" + slot, uid);
    }
}
