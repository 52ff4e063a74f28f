/*
 * Popup panels built on RPGPanelBase, each filling its named children through getPanelObject from
 * suit, item, pay and language data. Closing goes through OnClickCancel, which hides the panel
 * first and then runs that panel's follow-up: a caller's callback, a return to the role screen, or
 * nothing. The suit push panel ties the pay table, the role screen's purchase and the offline
 * dress message together, while the attribute panel takes the role screen's place until it closes.
 * The loading and seven-day helpers are static: they set text or a PlayerPrefs stamp, then show a
 * UI by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LTCompanyServiceUI : RPGPanelBase<LTCompanyServiceUI>
{
    public void SetType(ServiceUIType type)
    {
        // The key is "Service_" plus the enum name, so ServiceUIType.HELP reads "Service_HELP"; a
        // missing key shows the key text itself.
        getPanelObject<Text>("content").text = LanguageManager.GetString("Service_" + type);
    }
}

/// <summary>
/// Closing runs the caller's cancleCallback, when there is one.
/// </summary>
public class LTVipUI : RPGPanelBase<LTVipUI>
{
    public vipUIData data;

    public override void OnClickCancel()
    {
        base.OnClickCancel();
        // Hiding runs first, so the callback sees this panel already inactive; with no data or no
        // callback, closing only hides.
        if (data != null && data.cancleCallback != null)
            data.cancleCallback();
    }
}

/// <summary>
/// Offers an unowned suit. Confirm grants it only when the purchase answers paid.
/// </summary>
public class LTSingleItemPushUI : RPGPanelBase<LTSingleItemPushUI>
{
    /// <summary>
    /// Set by SetData and read by both buttons and OnClickCancel, so SetData has to run before the
    /// panel takes any click.
    /// </summary>
    private ItemPushData data;

    public void SetData(ItemPushData pushData)
    {
        data = pushData;
        // mUserData is read as a suit index (list row mUserData - 1), not a suit id.
        SuitSimpleData suit = Singleton<LTRoleSuitManager>.Instance.GetSuitData(data.mUserData);
        // The pay row must match the suit's payId with count 1 and reason BUY; with no such row
        // payItem is null and the button shows empty price text.
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(suit.payId, 1, DealPayReason.BUY);
        getPanelObject<Text>("name").text = suit.suitName;
        getPanelObject<PayBtnCmpt>("confirm").RefreshBtn(payItem);
    }

    public override void OnButtonClicked(Button btn)
    {
        if (btn.name == "confirm")
        {
            // On false nothing is recorded and the panel stays open; on true the suit id for that
            // index is stored as owned before the panel hides.
            if (LTSelectRoleUI.Instance.BuyRoleSuit(data.mUserData))
            {
                sdItemMsg.msg_SCID_ROLE_DRESS_SUITENTER_NTF_Offline(Singleton<LTRoleSuitManager>.Instance.GetRoleSuitIdByIndex(data.mUserData));
                gameObject.SetActive(false);
                data.confirmCallback();
            }
        }
        else if (btn.name == "cancel")
        {
            // Going through OnClickCancel lets this button and the back key run the same cancel
            // path.
            OnClickCancel();
        }
    }

    public override void OnClickCancel()
    {
        base.OnClickCancel();
        // This callback is called without a null check, so every push given to SetData must carry
        // cancleCallback.
        data.cancleCallback();
    }
}

public class LTItemDisplayUI : RPGPanelBase<LTItemDisplayUI>
{
    public void SetData(DisPlayItemData data)
    {
        // mPetTemplateID is a suit index here, so it goes through GetSuitData rather than
        // GetSuitDataById.
        getPanelObject<Text>("name").text = Singleton<LTRoleSuitManager>.Instance.GetSuitData(data.mPetTemplateID).suitName;
    }
}

public class LTItemPackageUI : RPGPanelBase<LTItemPackageUI>
{
    public void SetItem(int itemId)
    {
        getPanelObject<Text>("name").text = Singleton<sdGameItemMgr>.Instance.GetItemName(itemId);
    }
}

public class LTOnPressTipUI : RPGPanelBase<LTOnPressTipUI>
{
    public void SetItem(int itemId, Vector3 pos)
    {
        getPanelObject<Text>("name").text = Singleton<sdGameItemMgr>.Instance.GetItemName(itemId);
        // anchoredPosition is relative to bg's anchors, not screen pixels, and the Vector3 to
        // Vector2 conversion drops pos.z.
        getPanelObject<RectTransform>("bg").anchoredPosition = pos;
    }
}

/// <summary>
/// Shows one block of a suit's attributes in place of the screen it came from, and goes back to it
/// on close. A suit index of -1 means the stored suit.
/// </summary>
public class LTRoleAttrUI : RPGPanelBase<LTRoleAttrUI>
{
    public void SetData(RoleAttrBlock block, BackUI backUI, int suitIndex)
    {
        LTRoleSuitManager suits = Singleton<LTRoleSuitManager>.Instance;
        // Any negative index, not only -1, selects the stored CurRoleSuitIndex; index 0 gives null
        // and the name falls back to EmptyDressName.
        SuitSimpleData suit = suits.GetSuitData(suitIndex < 0 ? suits.CurRoleSuitIndex : suitIndex);
        getPanelObject<Text>("block").text = block.ToString();
        getPanelObject<Text>("name").text = suit != null ? suit.suitName : LanguageManager.GetString("EmptyDressName");
        // Opening a block clears its stored red point, so LTRoleAttrMgr reports it off from then
        // on.
        Singleton<LTRoleAttrMgr>.Instance.SetBtnFlag(block, false);
        // The role screen stays hidden while this panel is up; OnClickCancel shows it again.
        Singleton<sdUICharacter>.Instance.HideLTSelectRoleUI();
    }

    public override void OnClickCancel()
    {
        base.OnClickCancel();
        Singleton<sdUICharacter>.Instance.ShowLTSelectRoleUI(false);
    }
}

/// <summary>
/// The mall's main panel; when opened from the role screen, closing goes back there.
/// </summary>
public class LTMallUI : RPGPanelBase<LTMallUI>
{
    public override void OnClickCancel()
    {
        base.OnClickCancel();
        sdUICharacter ui = Singleton<sdUICharacter>.Instance;
        // The flag is cleared before returning, so a later close of the mall opened from elsewhere
        // does not go back to the role screen.
        if (ui.isFromSelectRole)
        {
            ui.isFromSelectRole = false;
            ui.ShowLTSelectRoleUI(false);
        }
    }
}

public class sdMallManager
{
    public void ActiveMainPanel()
    {
        Singleton<sdUICharacter>.Instance.ShowUI("LTMallUI");
    }
}

public static class sdUILoading
{
    public static void ActiveLoadingUI(string title, string tip)
    {
        // Both title and tip are found by a depth first search under the shown loading UI, and
        // both must exist there.
        Transform loading = Singleton<sdUICharacter>.Instance.ShowUI("sdUILoading").transform;
        ToolsExtend.FindChildByName(loading, "title").GetComponent<Text>().text = title;
        ToolsExtend.FindChildByName(loading, "tip").GetComponent<Text>().text = tip;
    }
}

/// <summary>
/// Shows the seven-day reward screen at most once a calendar day.
/// </summary>
public static class SevenDayRewardManager
{
    public static void tryShowSevenDayReward()
    {
        // Today's local date as short date text is the stamp; any day whose text differs from the
        // stored one lets the screen show.
        string today = System.DateTime.Today.ToShortDateString();
        if (PlayerPrefs.GetString("SevenDayRewardShown") == today)
            return;
        // The stamp is written before ShowUI, so a second call on the same day returns early even
        // if the first showing closed at once.
        PlayerPrefs.SetString("SevenDayRewardShown", today);
        Singleton<sdUICharacter>.Instance.ShowUI("LTSevenDayRewardUI");
    }
}
