/*
 * Shows the player's character in a role-selection panel. From it the player cycles through role
 * suits, buys a suit, raises its star level, and opens other panels. mCurSuitIndex holds the suit
 * being browsed. Index 0 is the empty dress, and SwitchSuit wraps the index into 0..mSuitCount-1.
 * Button clicks reach OnButtonClicked, which dispatches by button name to handlers that change the
 * index or pay. Those handlers end in SwitchSuit or RefreshUINoReward, which dress the main
 * character, set the buy and upgrade buttons, rebuild the 3D model through RefreshModel, and
 * redraw stars through SetRoleStar. Ownership is read from the local record of owned dress suits
 * by IsBuyCurSuit, and an owned suit is written back to LTRoleSuitManager as the current suit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake must run before any refresh, since every refresh uses the objects Awake caches. Start sets
/// mSuitCount, so suit switching relies on Start having run.
/// </summary>
public class LTSelectRoleUI : RPGPanelBase<LTSelectRoleUI>
{
    private float LastExp = -1f;
    public Text ExpNum;
    public Image ExpBar;
    private RawImage mImage;
    /// <summary>
    /// Index of the suit being displayed, which can be an unowned suit being browsed.
    /// LTRoleSuitManager.CurRoleSuitIndex is updated from it only when the shown suit is owned.
    /// </summary>
    private int mCurSuitIndex;
    /// <summary>
    /// Replaced in Start by the manager's suit count plus one, so slot 0 is the empty dress. For
    /// example, 4 suits give indices 0 to 4.
    /// </summary>
    private int mSuitCount = 3;
    private GameObject mBuyRoleSuitBtn;
    /// <summary>
    /// RefreshRoleSuitToggle reads keys 0 to Count-1 in order, so keys must run contiguously from 0
    /// or the lookup throws.
    /// </summary>
    private Dictionary<int, GameObject> roleSuitToggle = new Dictionary<int, GameObject>();
    private GameObject roleSuitIndexPre;
    private Transform roleStarGroup;
    private Transform roleStarPro;
    private PayBtnCmpt roleUpgradeBtn;
    private PayBtnCmpt roleOneUpgradeBtn;
    EffectItemControl effectItemControl = new EffectItemControl();
    Transform roleEffectParent;
    /// <summary>
    /// Created once, on the first SetRoleStar call; later calls only toggle its children.
    /// </summary>
    Transform roleEffect;
    Transform roleUpgradeEffectParent;
    private GameObject switchRightBtn;
    private GameObject switchLeftBtn;
    private GameObject weaponButton;
    private GameObject roleRedPoint;
    private GameObject weaponRedPoint;
    private GameObject skillRedPoint;
    private GameObject petRedPoint;
    private PayBtnCmpt buyRoleSuit;
    private Transform TestImg;
    private Text RoleNameTxt;
    public GameObject effecta;

    RoleScaleShowAni showScaleAni;

    RoleAttInfoPanel attInfoPanel;

    LTGuideTrigger petGuideTrigger;

    LTGuideTrigger startGuideTrigger;

    public bool isPushed = false;

    /// <summary>
    /// The star level and the suit id whose stars are drawn. The upgrade callbacks write the new
    /// level to roleStarSuitId, so it must match the suit on screen.
    /// </summary>
    int roleStarLevel;
    int roleStarSuitId;

    /// <summary>
    /// Child paths under the role model that the first RefreshModel destroys. The array is then set
    /// to null, so the removal happens once.
    /// </summary>
    public string[] preShowAniFilepath;

    GameObject weaponBone;

    /// <summary>
    /// Looks up every widget by name. The weapon, skill and pet red points start hidden until
    /// RefreshUINoReward sets them. The guide triggers are fetched before InitGuideTrigger because
    /// that method may destroy them.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        mImage = getPanelObject("RawImage").GetComponent<RawImage>();
        effecta = getPanelObject("effectadvgo").gameObject;
        mBuyRoleSuitBtn = getPanelObject("BuyRoleSuitBtn").gameObject;
        buyRoleSuit = mBuyRoleSuitBtn.GetComponent<PayBtnCmpt>();
        roleUpgradeBtn = getPanelObject("RoleUpgradeBtn").GetComponent<PayBtnCmpt>();
        roleOneUpgradeBtn = getPanelObject("RoleOneUpgradeBtn").GetComponent<PayBtnCmpt>();
        roleStarGroup = getPanelObject("StarLvProgress");
        roleStarPro = getPanelObject("AwakeLvStar_0");
        roleEffectParent = getPanelObject("roleEffectParent");
        roleUpgradeEffectParent = getPanelObject("roleUpgradeEffectParent");
        roleSuitIndexPre = getPanelObject("indexPre").gameObject;
        switchLeftBtn = getPanelObject("switch_stui_Left").gameObject;
        switchRightBtn = getPanelObject("switch_stui_Right").gameObject;
        TestImg = getPanelObject("TestImg");
        roleRedPoint = getPanelObject("roleRedPoint").gameObject;
        weaponRedPoint = getPanelObject("weaponRedPoint").gameObject;
        weaponRedPoint.SetActive(false);
        skillRedPoint = getPanelObject("skillRedPoint").gameObject;
        skillRedPoint.SetActive(false);

        petRedPoint = getPanelObject("petRedPoint").gameObject;
        petRedPoint.SetActive(false);
        modelParent = getPanelObject("roleModel").gameObject;
        weaponButton = getPanelObject("WeanponBtn").gameObject;
        RoleNameTxt = getPanelObject<Text>("RoleName");
        attInfoPanel = new RoleAttInfoPanel();
        attInfoPanel.SetUIPanel(this);
        petGuideTrigger = getPanelObject("PetBtn").GetComponent<LTGuideTrigger>();
        startGuideTrigger = getPanelObject("StartGameBtn").GetComponent<LTGuideTrigger>();
        InitGuideTrigger();
    }

    /// <summary>
    /// Guide triggers are re-evaluated every time the panel is shown. SetRoleLayer runs its body
    /// only once.
    /// </summary>
    public override void OnEnable()
    {

        base.OnEnable();
        InitGuideTrigger();
        SetRoleLayer();
    }

    /// <summary>
    /// If the pet-upgrade guide has been shown or the first pet is above level 1, both triggers are
    /// removed and ForceGuideGroupIndex is raised to at least 3, never lowered. Otherwise, a level
    /// index below 2 removes the pet trigger and keeps the start trigger, and level 2 or later does
    /// the reverse. Only the components are destroyed, not their game objects. The null checks let
    /// repeated OnEnable calls skip triggers that are already gone.
    /// </summary>
    void InitGuideTrigger()
    {
        LTRookieGuideManager guideMgr = Singleton<LTRookieGuideManager>.Instance;
        if (guideMgr.GetShowGuideFlag(LTGuideID.PET_UPGRADE) || Singleton<sdNewPetMgr>.Instance.GetFirstPetLevel() > 1)
        {
            //指引已经完成，移除指引触发器
            if (startGuideTrigger != null)
                GameObject.Destroy(startGuideTrigger);
            if (petGuideTrigger != null)
                GameObject.Destroy(petGuideTrigger);
            if (guideMgr.ForceGuideGroupIndex < 3)
                guideMgr.ForceGuideGroupIndex = 3;
        }
        else
        {
            int index = Singleton<NewLevelManger>.Instance.LevelIndex;
            if (index < 2)
            {
                //主角还没打关一直，隐藏精灵按钮
                if (petGuideTrigger != null)
                    GameObject.Destroy(petGuideTrigger);
            }
            else
            {
                //已经踢到关2了，隐藏开始按钮，显示精灵按钮
                if (startGuideTrigger != null)
                    GameObject.Destroy(startGuideTrigger);
            }
        }
    }

    /// <summary>
    /// Marks the character UI as ready and refreshes the main character's properties and avatar
    /// before any suit is shown. It also registers the mail-count badge listener.
    /// </summary>
    void Start()
    {
        if (Singleton<sdUICharacter>.Instance != null)
            Singleton<sdUICharacter>.Instance.isReady = true;
        if (sdGameLevel.instance.mainChar != null)
            sdGameLevel.instance.mainChar.RefreshProp();

        int suitCount = Singleton<LTRoleSuitManager>.Instance.GetRoleSuitCount();
        // One extra slot for the empty dress at index 0, so manager suits occupy indices 1 to
        // suitCount.
        mSuitCount = suitCount + 1;
        sdGameLevel.instance.mainChar.RefreshAvatar();
        // A nonzero count writes the number and shows the badge's parent object. A zero count
        // hides the parent without touching the text.
        LAldenia.Instance.SetMailCountListener((count) =>
        {
            var text = this.getPanelObject<Text>("MailCount");
            if (count != 0)
            {
                text.text = count.ToString();
                text.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                text.transform.parent.gameObject.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Set by RefreshModel when a weapon effect should appear only after the show animation. Update
    /// counts delayshowTimer up to delayShowTime.
    /// </summary>
    bool isWeaponEffectDelayed = false;
    float delayshowTimer = 0f;
    /// <summary>
    /// While the delay flag is set, frame time is added up. Once it reaches delayShowTime, which is
    /// the show clip's length, the weapon effect is turned on once and the flag is cleared. For
    /// example, a 2 s clip at 60 fps shows the effect after about 120 frames.
    /// </summary>
    public void Update()
    {
        if (isWeaponEffectDelayed)
        {
            delayshowTimer += Time.deltaTime;
            if (delayshowTimer >= delayShowTime)
            {
                isWeaponEffectDelayed = false;
                if (weaponEffect != null)
                {
                    weaponEffect.SetActive(true);
                }
            }
        }

    }

    public void ShowRoleAttData()
    {
    }

    /// <summary>
    /// The seven-day reward is offered only when no selection-screen guide is showing; the full
    /// refresh runs either way.
    /// </summary>
    public void RefreshUI()
    {
        if (!Singleton<LTRookieGuideManager>.Instance.IsShowGuideInSelectUI())
            SevenDayRewardManager.tryShowSevenDayReward();
        RefreshUINoReward();
    }

    /// <summary>
    /// Re-syncs the panel to the manager's saved suit, dropping any suit being browsed. It sets red
    /// points, dress, buy or upgrade buttons and price, entry music, model, toggles, attribute
    /// panel and stars, in that order.
    /// </summary>
    public void RefreshUINoReward()
    {
        roleRedPoint.SetActive(Singleton<LTRoleAttrMgr>.Instance.IsRoleBtnFlag());
        weaponRedPoint.SetActive(Singleton<LTRoleAttrMgr>.Instance.IsWeanponBtnFlag());
        skillRedPoint.SetActive(Singleton<LTRoleAttrMgr>.Instance.IsSkillBtnFlag());
        petRedPoint.SetActive(Singleton<sdNewPetMgr>.Instance.IsPetBtnFlag());
        mCurSuitIndex = Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex;
        int cSuitId = GetSuitIdByIndex(mCurSuitIndex);
        // Index 0 is the empty dress: the upgrade buttons show, "-1" is sent as the dressed item,
        // and the character is stripped.
        if (mCurSuitIndex == 0)
        {
            SetRoleUpgradeBtn(true);
            sdItemMsg.notifyDressItem("-1", true);
            sdGameLevel.instance.mainChar.SetPlayerEmptyDress();
        }
        else
        {
            bool show = IsBuyCurSuit(cSuitId);
            SetRoleUpgradeBtn(show);
            sdGameLevel.instance.mainChar.SetDressBySid(cSuitId.ToString(), true);
        }
        bool isOwned = false;
        // isOwned tells the attribute panel whether to show the suit as owned.
        if (IsBuyCurSuit(cSuitId))
        {
            sdItemMsg.notifyDressItem(cSuitId.ToString(), true);
            isOwned = true;

        }
        int payID = PayIDCustom.SuitIDToTID(cSuitId);
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(payID, 1, DealPayReason.BUY);
        buyRoleSuit.payDes.rectTransform.anchoredPosition = new Vector2(-1.00011f, -12.3f);
        buyRoleSuit.RefreshBtn(payItem);
        // Entry music is skipped when the panel was opened from the game scene.
        if (!Singleton<sdUICharacter>.Instance.IsFromGameScene)
            Singleton<LTRoleSuitManager>.Instance.PlaySuitEnterMusic(mCurSuitIndex);
        if (mCurSuitIndex == 0)
        {
            SetRoleUpgradeBtn(true);
            sdItemMsg.notifyDressItem("-1", true);
            sdGameLevel.instance.mainChar.SetPlayerEmptyDress();
        }
        else
        {
            bool show = IsBuyCurSuit(cSuitId);
            SetRoleUpgradeBtn(show);
            sdGameLevel.instance.mainChar.SetDressBySid(cSuitId.ToString(), true);
        }
        if (IsBuyCurSuit(cSuitId))
        {
            sdItemMsg.notifyDressItem(cSuitId.ToString(), true);

        }

        // Runs after the dress calls, so the model it takes from the main character already
        // carries the chosen suit.
        RefreshModel(sdGameLevel.instance.mainChar);
        RefreshRoleSuitToggle();
        attInfoPanel.ShowData(isOwned, cSuitId);
        SetRoleStar(cSuitId);
    }

    /// <summary>
    /// Buying and upgrading exclude each other: true shows both upgrade buttons and hides the buy
    /// button, and false does the opposite.
    /// </summary>
    public void SetRoleUpgradeBtn(bool isShow)
    {
        roleUpgradeBtn.gameObject.SetActive(isShow);
        roleOneUpgradeBtn.gameObject.SetActive(isShow);
        mBuyRoleSuitBtn.SetActive(!isShow);
    }

    /// <summary>
    /// Reads the stored star level for the suit and lights star i when i &lt; level; for example,
    /// level 3 lights stars 0, 1 and 2. At level 5 both upgrade buttons are hidden, which overrides
    /// any earlier SetRoleUpgradeBtn call. Below 5, the normal button is priced for level+1 and the
    /// one-shot button with amount 1.
    /// </summary>
    private void SetRoleStar(int suitId)
    {
        roleStarSuitId = suitId;
        roleStarLevel = sdConfDataMgr.Instance().GetRoleStarLevel(roleStarSuitId);

        // roleStarPro must have at least five children, or GetChild throws.
        for (int i = 0; i < 5; i++)
        {
            roleStarPro.GetChild(i).gameObject.SetActive(i < roleStarLevel);
        }
        if (roleStarLevel == 5)
        {
            roleUpgradeBtn.gameObject.SetActive(false);
            roleOneUpgradeBtn.gameObject.SetActive(false);
        }
        else
        {
            LPayItem upgradePayItem = LPaymentConfigManager.GetPayConfigItem(5006, roleStarLevel + 1, DealPayReason.UPGRADE);
            roleUpgradeBtn.RefreshBtn(upgradePayItem);

            LPayItem upgradeOncePayItem = LPaymentConfigManager.GetPayConfigItem(5006, 1, DealPayReason.ONE_UPGRADE);
            roleOneUpgradeBtn.RefreshBtn(upgradeOncePayItem);
        }
        // The effect is instantiated only on the first call. Later calls reuse the existing
        // children under roleEffectParent.
        if (roleEffect == null)
        {
            roleEffect = SetModelEffectState(roleEffectParent, roleStarLevel);
        }
        // Uses the same i < level rule as the stars, so the number of active effect children
        // follows the star level.
        SetModelEffectActive(roleEffectParent, roleStarLevel);
    }

    /// <summary>
    /// The index is captured now: VIP players get their saved suit index and others get the one
    /// being browsed. Cancelling the VIP panel restores it through SwitchSuit.
    /// </summary>
    void OnClickVIP()
    {
        int index = Singleton<LTVipManager>.Instance.IsVipPlayer() ? Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex : mCurSuitIndex;
        vipUIData vdata = new vipUIData();
        vdata.cancleCallback = () =>
        {
            mCurSuitIndex = index;
            SwitchSuit();
        };
        Singleton<sdUICharacter>.Instance.ShowLTVipUI(vdata);
    }

    /// <summary>
    /// Asks to pay for level roleStarLevel+1. Only on success is the stored level incremented, the
    /// stars redrawn, a tip shown, combat power refreshed and the upgrade effect played; a failed
    /// payment changes nothing.
    /// </summary>
    private void OnClickRoleStar()
    {
        LPayLogicExten.dealUpgrade(null, 5006, roleStarLevel + 1, (result, id1, id2) =>
        {
            if (result.code == PayResultCode.SUCCESS)
            {
                sdConfDataMgr.Instance().AddRoleStarLevel(roleStarSuitId);
                SetRoleStar(roleStarSuitId);
                Singleton<sdUICharacter>.Instance.ShowMsgLine(LanguageManager.GetString("StarTipAdd"));
                attInfoPanel.RefreshCombat();
                effectItemControl.Show("Effect/UI/RoleUpgrade", roleUpgradeEffectParent);
            }
        });
    }

    /// <summary>
    /// A successful quick upgrade jumps straight to level 5. The following SetRoleStar call then
    /// hides both upgrade buttons.
    /// </summary>
    private void OnClickOneRoleStar()
    {
        LPayLogicExten.dealQuickUpgrade(null, 5006, 1, (result, id1, id2) =>
        {
            if (result.code == PayResultCode.SUCCESS)
            {
                sdConfDataMgr.Instance().SetRoleStarLevel(roleStarSuitId, 5);
                SetRoleStar(roleStarSuitId);
                Singleton<sdUICharacter>.Instance.ShowMsgLine(LanguageManager.GetString("StarTipFull"));
                attInfoPanel.RefreshCombat();
                effectItemControl.Show("Effect/UI/RoleUpgrade", roleUpgradeEffectParent);
            }
        });
    }

    /// <summary>
    /// Loads a fixed effect prefab and instantiates it on the UI layer. It is parented under
    /// parentTrans with an identity local transform so it sits at the parent's origin.
    /// </summary>
    Transform SetModelEffectState(Transform parentTrans, int level)
    {
        string effectPath = "Effect/MainChar/Buff/TX_nuqi_004";
        GameObject effectPrefab = Singleton<ResourceMgr>.Instance.LoadEffect(effectPath);
        GameObject go = GameObject.Instantiate(effectPrefab);
        HowinMonoUtil.SetLayer(go, LayerMask.NameToLayer("UI"));
        Transform goTrans = go.transform;
        goTrans.SetParent(parentTrans);
        goTrans.localPosition = Vector3.zero;
        goTrans.localRotation = Quaternion.identity;
        goTrans.localScale = Vector3.one;
        return goTrans;
    }

    /// <summary>
    /// Child i is active when i &lt; level: level 0 hides all children, and a level at or above
    /// childCount shows all of them.
    /// </summary>
    void SetModelEffectActive(Transform effectTrans,int level)
    {
        for (int i = 0; i < effectTrans.childCount; i++)
        {
            effectTrans.GetChild(i).gameObject.SetActive(i < level);
        }
    }

    bool isRoleLayer = false;
    /// <summary>
    /// The isRoleLayer flag makes this run once per panel instance.
    /// </summary>
    void SetRoleLayer()
    {
        if (isRoleLayer)
            return;
        isRoleLayer = true;
        HowinMonoUtil.SetLayer(roleModel, LayerMask.NameToLayer("UI"));
    }
    GameObject modelParent;
    GameObject roleModel;
    /// <summary>
    /// Moves the main character's render node under modelParent, removes the one-time
    /// preShowAniFilepath children and finds the weapon effect. It then plays animations by case.
    /// An owned suit with its matching weapon plays its own show clip, then idle. An owned suit
    /// with another weapon hides the suit effect and plays the common clips. An unowned suit plays
    /// its own clips. The suit-clip cases may run the scale animation and delay the weapon effect.
    /// </summary>
    public void RefreshModel(sdMainChar mainChar)
    {

        roleModel = mainChar.RenderNode;

        roleModel.transform.parent = modelParent.transform;
        // Scaled by 100 and rotated 180 degrees about Y relative to modelParent.
        roleModel.transform.localScale = Vector3.one * 100;
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localRotation = Quaternion.Euler(0, 180, 0);
        HowinMonoUtil.SetLayer(roleModel, LayerMask.NameToLayer("UI"));
        if (preShowAniFilepath != null && preShowAniFilepath.Length > 0)
        {
            Transform roletrans = roleModel.transform;
            for (int i = 0; i < preShowAniFilepath.Length; i++)
            {
                Transform childTrans = roletrans.FindChild(preShowAniFilepath[i]);
                if (childTrans != null)
                {
                    GameObject.Destroy(childTrans.gameObject);
                }
            }
            preShowAniFilepath = null;
        }

        string AniName = GetRoleShowName();
        string IdleName = GetRoleIdleName();
        //播放动画
        Animation an = roleModel.GetComponent<Animation>();
        // RoleScaleShowAni is looked up on modelParent once and cached in ani.
        if (ani == null)
        {
            ani = modelParent.GetComponent<RoleScaleShowAni>();
        }
        SuitSimpleData curSuit = Singleton<LTRoleSuitManager>.Instance.GetSuitData(mCurSuitIndex);
        ani.ReSetTrans();
        // Clearing the flag cancels any effect delay still pending from a previous suit.
        isWeaponEffectDelayed = false;
        string effectName = "Fx_guangjian_glow_UI_01";
        // With no suit data (the empty dress) there is no weapon effect, and the name shows the
        // localized empty-dress text.
        if (curSuit != null)
        {
            effectName = Singleton<sdGameItemMgr>.Instance.GetWeaponEffectName(curSuit.relevantWeaponID);
            RoleNameTxt.text = curSuit.suitName;
        }
        else
        {
            effectName = string.Empty;
            RoleNameTxt.text = LanguageManager.GetString("EmptyDressName");
        }

        if (!string.IsNullOrEmpty(effectName))
        {
            // The right-hand weapon bone must exist on the model, or this dereference throws.
            GameObject wobj = ToolsExtend.FindChildByName(roleModel.transform, "dummy_right_weapon_at").gameObject;
            for (int i = 0; i < wobj.transform.childCount; i++)
            {
                GameObject child = wobj.transform.GetChild(i).gameObject;
                // Keeps the first child whose name contains the effect name. If no child matches,
                // weaponEffect ends as null.
                if (child.name.Contains(effectName))
                {
                    this.weaponEffect = child;
                    break;
                }
                else
                    this.weaponEffect = null;
            }
        }
        else
        {
            this.weaponEffect = null;
        }
        
        // A UIDepth on modelParent, if present, reapplies its depth after the model is reparented.
        var depth=modelParent.GetComponent<UIDepth>();
        if(depth)
        {
            depth.setDepth();
        }
        
        if (an != null)
        {
            // The Animation indexer returns null when no clip has the idle name, and then no
            // animation is started at all.
            AnimationState aniState = an[IdleName];
            if (aniState != null)
            {
                if (IsBuyCurSuit(GetSuitIdByIndex(mCurSuitIndex)))
                {
                    //已经买了，展示相关武器动画
                    if (Singleton<LTRoleSuitManager>.Instance.IsCurWeaponMatchWithCurSuit())
                    {
                        //该武器是绑定出场动画，播放动画
                        if (curSuit.IsPerspectiveEffect)
                        {
                            if (ani != null)
                            {
                                ani.aniTime = curSuit.EnterAniScaleTime;
                                ani.DoAni();
                            }
                            if (weaponEffect != null)
                            {
                                // The delay equals the show clip's length, so Update turns the
                                // effect on as the show clip ends and idle begins.
                                delayShowTime = an[AniName].length;
                                weaponEffect.SetActive(false);
                                isWeaponEffectDelayed = true;
                                delayshowTimer = 0f;
                            }
                        }
                        // PlayQueued starts idle after the show clip finishes.
                        an.Play(AniName);
                        an.PlayQueued(IdleName);
                    }
                    else
                    {
                        //武器不匹配,隐藏特效，切换成武器通用动画
                        Singleton<LTRoleSuitManager>.Instance.HideSuitModelEffect(GetSuitIdByIndex(mCurSuitIndex), roleModel);
                        // Common clips are used because the equipped weapon does not belong to
                        // this suit.
                        an.Play(roleCommonShowAniName);
                        an.PlayQueued(roleCommonIdelAniName);
                    }
                }
                else
                {
                    //未购买，展示相关武器动画
                    if (curSuit.IsPerspectiveEffect)
                    {
                        if (ani != null)
                        {
                            ani.aniTime = curSuit.EnterAniScaleTime;
                            ani.DoAni();
                        }
                        if (weaponEffect != null)
                        {
                            delayShowTime = an[AniName].length;
                            weaponEffect.SetActive(false);
                            isWeaponEffectDelayed = true;
                            delayshowTimer = 0f;
                        }
                    }
                    an.Play(AniName);
                    an.PlayQueued(IdleName);
                }
            }
        }
    }

    GameObject weaponEffect;
    /// <summary>
    /// The default is replaced with the show clip's length before RefreshModel turns the delay on.
    /// </summary>
    float delayShowTime = 5f;
    /// <summary>
    /// Cancels any RepeatPlayAni scheduled with Invoke when the panel is hidden.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke("RepeatPlayAni");
    }

    RoleScaleShowAni ani;

    /// <summary>
    /// Turns off sorting override on every guide trigger's Canvas, so those buttons fall back to
    /// their parent's draw order.
    /// </summary>
    public void ReSetGuideBtnHierarchy()
    {
        var componentsInChildren = GetComponentsInChildren<LTGuideTrigger>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            Canvas canvas = componentsInChildren[i].GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.overrideSorting = false;
            }
        }
    }

    /// <summary>
    /// Colors the indicator for mCurSuitIndex yellow and the rest white. Each indicator needs a
    /// child named "Image".
    /// </summary>
    public void RefreshRoleSuitToggle()
    {
        if (roleSuitToggle.Count > 0)
        {
            for (int i = 0; i < roleSuitToggle.Count; i++)
            {
                GameObject indexPre = roleSuitToggle[i];
                if (i == mCurSuitIndex)
                {
                    indexPre.transform.FindChild("Image").GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    indexPre.transform.FindChild("Image").GetComponent<Image>().color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Dispatches on the button's GameObject name; names not listed are ignored. Start, weapon,
    /// skill and pet go through CheckNoBuyRole first, so they first deal with a suit the player
    /// does not own.
    /// </summary>
    public override void OnButtonClicked(Button btn)
    {
        if (btn.name == "BackBtn")
        {
            OnBackBtnClick();
        }
        else if (btn.name == "StartGameBtn")
        {
            CheckNoBuyRole(OnStartGameBtn);
        }
        else if (btn.name == "WeanponBtn")
        {
            CheckNoBuyRole(OnWeaponBtnClick);
        }
        else if (btn.name == "RoleAttr")
        {
            OnRoleAttrBtnClick();
        }
        else if (btn.name == "WeaponSkill")
        {
            CheckNoBuyRole(OnSkillBtnClick);
        }
        else if (btn.name == "PetBtn")
        {
            CheckNoBuyRole(OnPetBtnClick);
        }
        else if (btn.name == "switch_stui_Left")
        {
            OnSwitchSuitLeftBtnClick();
        }
        else if (btn.name == "switch_stui_Right")
        {
            OnSwitchSuitRightBtnClick();
        }
        else if (btn.name == "BuyRoleSuitBtn")
        {
            OnBuyRoleSuitBtnClick();
        }
        else if (btn.name == "RoleUpgradeBtn")
        {
            OnClickRoleStar();
        }
        else if (btn.name == "RoleOneUpgradeBtn")
        {
            OnClickOneRoleStar();
        }
        else if (btn.name == "RedeemCodeBtn")
        {
            Singleton<sdUICharacter>.Instance.ShowLTRedeemCodeUI();
        }
        else if (btn.name == "MailBtn")
        {
            LAldenia.Instance.ShowMailDialog("normal");
        }
        else if (btn.name == "vipBtn")
        {
            OnClickVIP();
        }
        else if (btn.name == "PartnerGiftBtn")
        {
            Singleton<sdUICharacter>.Instance.ShowLTItemPackageUI(ItemIDCustom.PetPackage);
        }
    }

    void OnStartGameBtn()
    {
        Singleton<sdUICharacter>.Instance.HideLTSelectRoleUI();
        Singleton<sdUICharacter>.Instance.ShowLTLevelMapUI();
    }

    public void OnBackBtnClick()
    {
        Singleton<sdUICharacter>.Instance.HideLTSelectRoleUI();
        Singleton<sdUICharacter>.Instance.ShowLTMainUI();
    }

    private void OnPetBtnClick()
    {
        Singleton<sdUICharacter>.Instance.ShowLTPartnerUI();
    }
    CallBack_Void checkCallback;
    /// <summary>
    /// The callback is kept in a field because NoBuyPushRole and PushSuitConfirmCallback read it
    /// later from the push dialog. An owned suit runs it at once. Otherwise, an operator server or
    /// a non-random role falls back to the last bought suit and continues. The remaining case shows
    /// a purchase push, where cancel falls back and confirm opens the suit display; both paths then
    /// run the callback.
    /// </summary>
    void CheckNoBuyRole(CallBack_Void callback)
    {
        checkCallback = callback;
        int payID = PayIDCustom.SuitIDToTID(GetSuitIdByIndex(mCurSuitIndex));
        if (IsBuyCurSuit(GetSuitIdByIndex(mCurSuitIndex)))
        {
            checkCallback();
        }
        else
        {
            bool b1 = Singleton<ServerDataManager>.Instance.IsOperators;
            bool b2 = !Singleton<ServerDataManager>.Instance.IsRandomRole();
            Debug.Log("推送：" + b1 + " " + b2);
            if (b1 || b2)
            {
                NoBuyPushRole();
            }
            else
            {
                //还没购买弹推送
                ItemPushData data = new ItemPushData();
                data.mUserData = mCurSuitIndex;
                data.mType = DisplayItemType.RoleSuit;
                data.cancleCallback = NoBuyPushRole;
                data.confirmCallback = PushSuitConfirmCallback;
                Singleton<sdUICharacter>.Instance.ShowLTSingleItemPushUI(data);
            }

        }
    }
    /// <summary>
    /// Clamps the last bought index into range: with mSuitCount 5, an index of 7 becomes 4 and -1
    /// becomes 0. It then switches to that suit before running the stored callback.
    /// </summary>
    void NoBuyPushRole()
    {
        int index = Singleton<LTRoleSuitManager>.Instance.GetBuyLastSuitIndex();
        mCurSuitIndex = Mathf.Clamp(index, 0, mSuitCount - 1);
        SwitchSuit();
        HowinLog.Log("取消未购买角色", mCurSuitIndex, Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex, sdGameLevel.instance.mainChar);
        checkCallback();
    }
    /// <summary>
    /// Sets the buttons for the browsed suit and opens the display panel with the suit index in
    /// mPetTemplateID. It then continues with the stored callback.
    /// </summary>
    public void PushSuitConfirmCallback()
    {
        int cSuitId = GetSuitIdByIndex(mCurSuitIndex);
        bool show = IsBuyCurSuit(cSuitId);
        SetRoleUpgradeBtn(show);
        DisPlayItemData data = new DisPlayItemData();
        data.mType = DisplayItemType.RoleSuit;
        data.mPetTemplateID = mCurSuitIndex;
        Singleton<sdUICharacter>.Instance.ShowLTItemDisplayUI(data);
        checkCallback();
    }
    /// <summary>
    /// Deactivating the panel triggers OnDisable before the mall opens.
    /// </summary>
    public void OnShoppingMallBtnClick()
    {
        //打开商城
        Singleton<sdUICharacter>.Instance.isFromSelectRole = true;
        gameObject.SetActive(false);
        Singleton<sdMallManager>.Instance.ActiveMainPanel();
    }

    /// <summary>
    /// Only creates the effect camera for the effecta object.
    /// </summary>
    public void SetAvatarImage(RenderTexture tex)
    {
        Singleton<sdUICharacter>.Instance.CreateEffectCamera(effecta);
    }

    public void OnSignBtnClick()
    {
        Singleton<sdUICharacter>.Instance.isFromSelectRole = true;
        gameObject.SetActive(false);
    }

    public void OnRoleAttrBtnClick()
    {
        Singleton<sdUICharacter>.Instance.ShowLTRoleAttrUI(RoleAttrBlock.Equip, BackUI.selectroleUI, mCurSuitIndex);
    }

    public void OnSkillBtnClick()
    {
        Singleton<sdUICharacter>.Instance.ShowLTRoleAttrUI(RoleAttrBlock.Skill, BackUI.selectroleUI, mCurSuitIndex);
    }

    public void OnWeaponBtnClick()
    {
        Singleton<sdUICharacter>.Instance.ShowLTRoleAttrUI(RoleAttrBlock.Weapon, BackUI.selectroleUI, mCurSuitIndex);
    }

    /// <summary>
    /// The index may become -1 here; SwitchSuit wraps it to the last suit.
    /// </summary>
    public void OnSwitchSuitLeftBtnClick()
    {
        mCurSuitIndex -= 1;
        SwitchSuit();
    }

    /// <summary>
    /// The index may reach mSuitCount here; SwitchSuit wraps it to 0.
    /// </summary>
    public void OnSwitchSuitRightBtnClick()
    {
        mCurSuitIndex += 1;
        SwitchSuit();
    }

    /// <summary>
    /// On successful payment, sends the offline suit-enter notification and, if ownership is now
    /// recorded, dresses the suit and saves it as current. The suit's linked weapon is granted when
    /// not yet owned, then equipped and made current when its uid is found. Finally the manager is
    /// notified, the display panel opens, and stars and attributes are redrawn as owned.
    /// </summary>
    public void OnBuyRoleSuitBtnClick()
    {
        int payID = PayIDCustom.SuitIDToTID(GetSuitIdByIndex(mCurSuitIndex));
        LPayLogicExten.dealBuy(null, payID, 1, true, (payResult, id1, id2) =>
        {
            if (payResult.code == PayResultCode.SUCCESS)  //支付成功
            {
                sdItemMsg.msg_SCID_ROLE_DRESS_SUITENTER_NTF_Offline(GetSuitIdByIndex(mCurSuitIndex));
                int cSuitId = GetSuitIdByIndex(mCurSuitIndex);
                bool show = IsBuyCurSuit(cSuitId);
                SetRoleUpgradeBtn(show);
                if (IsBuyCurSuit(GetSuitIdByIndex(mCurSuitIndex)))
                {
                    sdItemMsg.notifyDressItem(GetSuitIdByIndex(mCurSuitIndex).ToString(), false);
                    Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex = mCurSuitIndex;
                }

                SuitSimpleData suit = Singleton<LTRoleSuitManager>.Instance.GetSuitData(mCurSuitIndex);
                // -1 means the suit has no linked weapon.
                if(suit.relevantWeaponID!=-1)
                {
                    if (Singleton<WeaponTemplateManager>.Instance.IsGetWeaponByTid(suit.relevantWeaponID)==false)
                    {
                        sdItemMsg.msg_SCID_ROLE_BAG_SINGLE_ENTER_NTF_Offline(0, suit.relevantWeaponID, 1);
                    }
                    ulong uid = Singleton<sdGameItemMgr>.Instance.getItemUIDByTID(suit.relevantWeaponID);
                    // ulong.MaxValue is the value for no item with this template id, so equipping
                    // is skipped.
                    if (uid != ulong.MaxValue)
                    {
                        sdItemMsg.notifyEquipItem(uid.ToString(), 1);
                        Singleton<sdGameItemMgr>.Instance.CurWeaponTID = suit.relevantWeaponID;
                        Singleton<WeaponTemplateManager>.Instance.CurWeaponIndex = Singleton<WeaponTemplateManager>.Instance.GetWeaponIndexByTempId(suit.relevantWeaponID);
                    }
                }
                Singleton<LTRoleSuitManager>.Instance.OnBuySuitCallBack();
                //弹展示界面
                DisPlayItemData data = new DisPlayItemData();
                data.mPetTemplateID = mCurSuitIndex;
                data.mType = DisplayItemType.RoleSuit;
                Singleton<sdUICharacter>.Instance.ShowLTItemDisplayUI(data);
                SetRoleStar(cSuitId);
                attInfoPanel.ShowData(true, cSuitId);
            }
        });
    }

    /// <summary>
    /// Returns isSuccess as it stands when dealBuy returns. It is true only if the callback has
    /// already run with a success code by then.
    /// </summary>
    public bool BuyRoleSuit(int pSuitIndex)
    {
        int payID = PayIDCustom.SuitIDToTID(GetSuitIdByIndex(pSuitIndex));
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(payID,1, DealPayReason.BUY);
        bool isSuccess = false;
        LPayLogicExten.dealBuy(null, payID, 1, true, (payResult, id1, id2) =>
        {
            if (payResult.code == PayResultCode.SUCCESS)  //支付成功
            {
                isSuccess = true;
            }
        });
        return isSuccess;
    }

    /// <summary>
    /// Wraps the index first; for example, -1 with mSuitCount 5 becomes 4, and 5 becomes 0. Unlike
    /// RefreshUINoReward it keeps the browsed index, saves it to the manager only when owned, and
    /// always plays the entry music.
    /// </summary>
    public void SwitchSuit()
    {
        if (mCurSuitIndex < 0)
        {
            mCurSuitIndex = mSuitCount - 1;
        }
        else if (mCurSuitIndex >= mSuitCount)
        {
            mCurSuitIndex = 0;
        }
        int cSuitId = GetSuitIdByIndex(mCurSuitIndex);
        HowinLog.Log("角色", mCurSuitIndex, cSuitId);
        if (mCurSuitIndex == 0)
        {
            SetRoleUpgradeBtn(true);
            sdGameLevel.instance.mainChar.SetPlayerEmptyDress();
        }
        else
        {
            bool show = IsBuyCurSuit(cSuitId);
            SetRoleUpgradeBtn(show);
            sdGameLevel.instance.mainChar.SetDressBySid(cSuitId.ToString(), true);
        }
        RefreshRoleSuitToggle();
        bool isOwned = false;
        // Only an owned suit becomes the manager's current suit. Browsing an unowned one leaves
        // the saved suit unchanged.
        if (IsBuyCurSuit(cSuitId))
        {
            sdItemMsg.notifyDressItem(cSuitId.ToString(), true);
            Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex = mCurSuitIndex;
            isOwned = true;

        }
        int payID = PayIDCustom.SuitIDToTID(cSuitId);
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(payID, 1, DealPayReason.BUY);
        buyRoleSuit.RefreshBtn(payItem);
        buyRoleSuit.payDes.rectTransform.anchoredPosition = new Vector2(-1.00011f, -12.3f);
        Singleton<LTRoleSuitManager>.Instance.PlaySuitEnterMusic(mCurSuitIndex);
        RefreshModel(sdGameLevel.instance.mainChar);
        attInfoPanel.ShowData(isOwned, cSuitId);
        SetRoleStar(cSuitId);
    }

    /// <summary>
    /// Refreshes the buttons and, when owned, records the browsed suit as current. It then reloads
    /// the manager's current index and calls SwitchSuit, so the view stays on the suit only if it
    /// is now owned and otherwise returns to the saved suit.
    /// </summary>
    public void RefreshBuyBtn()
    {
        if (mCurSuitIndex == 0)
        {
            SetRoleUpgradeBtn(true);
            SetRoleStar(0);
        }
        else
        {
            int cSuitId = GetSuitIdByIndex(mCurSuitIndex);
            bool show = IsBuyCurSuit(cSuitId);
            SetRoleUpgradeBtn(show);
            attInfoPanel.ShowData(true, cSuitId);
            if (show)
            {
                sdItemMsg.notifyDressItem(cSuitId.ToString(), true);
                Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex = mCurSuitIndex;
            }
        }
        mCurSuitIndex = Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex;
        SwitchSuit();
    }

    public int GetSuitIdByIndex(int pIndex)
    {
        return Singleton<LTRoleSuitManager>.Instance.GetRoleSuitIdByIndex(pIndex);
    }

    /// <summary>
    /// A suit id of -1 counts as owned. Any other id is owned only if its decimal string, for
    /// example "12" for 12, is a key in the owned-suits table; a missing table means not owned.
    /// </summary>
    public bool IsBuyCurSuit(int suitid)
    {
        if (suitid == -1)
            return true;
        Hashtable ht = TSingletonI<LocalRecordMgr>.Instance.getOwnDressSuits();
        if (ht != null)
        {
            bool bContained = ht.ContainsKey(suitid.ToString());
            if (bContained)
                return true;
            return false;
        }
        return false;
    }

    public void OnEquipBtnClick()
    {
        // Passes -1 as the suit index instead of the browsed one.
        Singleton<sdUICharacter>.Instance.ShowLTRoleAttrUI(RoleAttrBlock.Equip, BackUI.selectroleUI, -1);
    }

    /// <summary>
    /// Sets up level index 1 with id 11011 at difficulty 0. It shows the loading UI, resets
    /// scoring, sends the offline level acknowledgement and clears the campaign-last flag before
    /// loading the scene.
    /// </summary>
    public void GoLevelOneScene()
    {
        sdUILoading.ActiveLoadingUI(string.Empty, string.Empty);
        Singleton<sdNewPetMgr>.Instance.OnEnterLevel();
        int iLevelIndex = 1;
        int iCurrentLevelID = 11011;
        Singleton<sdGlobalDatabase>.Instance.globalData["LevelDifficulty"] = 0;
        sdLevelInfo.SetCurLevelId(iCurrentLevelID);
        Singleton<LevelScoreManager>.Instance.Reset();
        Singleton<sdUICharacter>.Instance.iCurrentLevelID = iCurrentLevelID;
        Singleton<NewLevelManger>.Instance.iCurrentLevelIndex = iLevelIndex;
        sdLevelMsg.OnMessage_SCID_LEVEL_ACK_Offline(iCurrentLevelID);
        Singleton<sdUICharacter>.Instance.bCampaignLastLevel = false;

        // The tens digit of the level id decides the campaign check: 11011 / 10 = 1101, and 1101 %
        // 10 = 1, not 6, so this block is skipped for this id.
        if (iCurrentLevelID / 10 % 10 == 6)
        {
            for (int i = 0; i < sdLevelInfo.levelInfos.Length; i++)
            {
                if (sdLevelInfo.levelInfos[i].levelID == iCurrentLevelID)
                {
                    if (sdLevelInfo.levelInfos[i].crystal == 0)
                    {
                        Singleton<sdUICharacter>.Instance.bCampaignLastLevel = true;
                    }
                    break;
                }
            }
        }

        // If no level info matches the id, the path stays empty and is passed to LoadLevel as is.
        string sLevelPath = string.Empty;
        for (int i = 0; i < sdLevelInfo.levelInfos.Length; i++)
        {
            if (sdLevelInfo.levelInfos[i].levelID == iCurrentLevelID)
            {
                sLevelPath = (string)sdLevelInfo.levelInfos[i].levelProp["Scene"];
                break;
            }
        }
        Singleton<ResourceMgr>.Instance.LoadLevel(sLevelPath);
    }

    /// <summary>
    /// Clip names used when the equipped weapon does not match the suit.
    /// </summary>
    private string roleCommonIdelAniName = "heroUI_idle";
    private string roleCommonShowAniName = "heroUI_idle";

    public void PlayRoleAni()
    {
        RepeatPlayAni();
    }

    /// <summary>
    /// The coroutine is stopped by name before starting, so a running PlayroleAni restarts instead
    /// of running twice.
    /// </summary>
    public void RepeatPlayAni()
    {
        StopCoroutine("PlayroleAni");
        StartCoroutine("PlayroleAni");
    }

    string roleShowAni = string.Empty;
    string roleIdleAni = string.Empty;
    /// <summary>
    /// Index 0 and suits with no show clip fall back to "warrior_idle_01". Nonzero indices need
    /// suit data from the manager, or this throws.
    /// </summary>
    public string GetRoleShowName()
    {
        if (mCurSuitIndex == 0)
        {
            return "warrior_idle_01";
        }
        string aniName = Singleton<LTRoleSuitManager>.Instance.GetSuitData(mCurSuitIndex).ShowAniName;
        if(string.IsNullOrEmpty(aniName))
        {
            aniName = "warrior_idle_01";
        }
        return aniName;
    }

    /// <summary>
    /// Uses the same fallback rule as GetRoleShowName, applied to the suit's idle clip name.
    /// </summary>
    public string GetRoleIdleName()
    {
        if (mCurSuitIndex == 0)
        {
            return "warrior_idle_01";
        }
        string aniName = Singleton<LTRoleSuitManager>.Instance.GetSuitData(mCurSuitIndex).IdelAniName;
        if(string.IsNullOrEmpty(aniName))
        {
            aniName = "warrior_idle_01";
        }
        return aniName;
    }

    /// <summary>
    /// An owned suit goes straight to idle. An unowned suit plays its show clip, waits the time
    /// ShowAvatarAni returns, then switches to idle.
    /// </summary>
    IEnumerator PlayroleAni()
    {
        string showAni = GetRoleShowName();
        string IdleAni = GetRoleIdleName();
        if (IsBuyCurSuit(GetSuitIdByIndex(mCurSuitIndex)))
        {
            //我已经购买，播放待机动画
            sdGameLevel.instance.mainChar.ShowAvatarAni(IdleAni);
        }
        else
        {
            //未购买，播放待机动画
            float time = sdGameLevel.instance.mainChar.ShowAvatarAni(showAni);
            yield return new WaitForSeconds(time);
            sdGameLevel.instance.mainChar.ShowAvatarAni(IdleAni);
        }
    }

    /// <summary>
    /// Adds the browsed suit's id to this panel's log output.
    /// </summary>
    protected override string getExtraLogString()
    {
        return GetSuitIdByIndex(mCurSuitIndex).ToString();
    }
}
