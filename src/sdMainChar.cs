using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's first object: it makes the main character and shows the main menu.
/// </summary>
public class sdGameLevel : MonoBehaviour
{
    public static sdGameLevel instance;

    public sdMainChar mainChar;

    void Awake()
    {
        instance = this;
        mainChar = new sdMainChar();
    }

    void Start()
    {
        Singleton<sdUICharacter>.Instance.ShowLTMainUI();
    }
}

/// <summary>
/// The main character: its model, the suit it wears (a placeholder child named after the suit) and
/// its combat.
/// </summary>
public class sdMainChar
{
    public GameObject RenderNode;
    public int combat;

    private GameObject dress;

    public void RefreshAvatar()
    {
        if (!RenderNode)
            RenderNode = Object.Instantiate(Resources.Load<GameObject>("Model/MainChar"));
        if (sdItemMsg.DressSuit == "-1")
            SetPlayerEmptyDress();
        else
            SetDressBySid(sdItemMsg.DressSuit, true);
    }

    public void SetDressBySid(string sid, bool isShow)
    {
        SetPlayerEmptyDress();
        dress = new GameObject("suit_" + sid);
        dress.transform.SetParent(RenderNode.transform);
    }

    /// <summary>
    /// Takes the suit off; the weapon's glows show again, as on a freshly dressed model.
    /// </summary>
    public void SetPlayerEmptyDress()
    {
        if (dress)
            Object.Destroy(dress);
        Transform weapon = ToolsExtend.FindChildByName(RenderNode.transform, "dummy_right_weapon_at");
        for (int i = 0; i < weapon.childCount; i++)
            weapon.GetChild(i).gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays the clip and returns its length; 0 for a clip the model does not have.
    /// </summary>
    public float ShowAvatarAni(string clip)
    {
        Animation an = RenderNode.GetComponent<Animation>();
        AnimationState state = an[clip];
        if (state == null)
            return 0;
        an.Play(clip);
        return state.length;
    }

    public void RefreshProp()
    {
        combat = RoleAttInfoPanel.GetCombat(int.Parse(sdItemMsg.DressSuit), true);
    }
}

/// <summary>
/// The combat line of the role screen.
/// </summary>
public class RoleAttInfoPanel
{
    private LTSelectRoleUI panel;
    private bool isOwned;
    private int suitId;

    public void SetUIPanel(LTSelectRoleUI ui)
    {
        panel = ui;
    }

    public void ShowData(bool isOwned, int suitId)
    {
        this.isOwned = isOwned;
        this.suitId = suitId;
        panel.getPanelObject<Text>("CombatNum").text = GetCombat(suitId, isOwned).ToString();
    }

    public void RefreshCombat()
    {
        ShowData(isOwned, suitId);
        sdGameLevel.instance.mainChar.RefreshProp();
    }

    /// <summary>
    /// The character's base plus the suit's, and the stars' bonus when the suit is owned.
    /// </summary>
    public static int GetCombat(int suitId, bool isOwned)
    {
        SuitSimpleData suit = Singleton<LTRoleSuitManager>.Instance.GetSuitDataById(suitId);
        int combat = GameSwitchData.instance.roleCombat + (suit != null ? suit.combat : 0);
        if (isOwned)
            combat += sdConfDataMgr.Instance().GetRoleStarLevel(suitId) * GameSwitchData.instance.starCombat;
        return combat;
    }
}
