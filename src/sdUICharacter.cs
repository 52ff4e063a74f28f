using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI manager. Each panel is made once from UI/(its name) under the UI root and then shown and
/// hidden; showing only shows, and callers hide what they leave.
/// </summary>
public class sdUICharacter
{
    public bool isReady;
    public bool IsFromGameScene;
    public bool isFromSelectRole;
    public int iCurrentLevelID;
    public bool bCampaignLastLevel;

    private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    private Stack<GameObject> freeMsgLines = new Stack<GameObject>();

    private Transform UIRoot
    {
        get
        {
            if (!UIManagerExten.UiCanvas)
                Object.Instantiate(Resources.Load<GameObject>("UI/UIRoot"));
            return UIManagerExten.UiCanvas.transform;
        }
    }

    /// <summary>
    /// Shows the panel and puts it in front of the others. A panel with a script of its own tells
    /// the back key itself when it is shown; a plain view is told here.
    /// </summary>
    public GameObject ShowUI(string name)
    {
        GameObject panel;
        if (!panels.TryGetValue(name, out panel) || !panel)
            panels[name] = panel = Object.Instantiate(Resources.Load<GameObject>("UI/" + name), UIRoot);
        panel.SetActive(true);
        panel.transform.SetAsLastSibling();
        if (panel.GetComponent<MonoBehaviour>() == null)
            UIManagerExten.OnPanelShown(panel);
        return panel;
    }

    public void HideUI(string name)
    {
        GameObject panel;
        if (panels.TryGetValue(name, out panel) && panel)
            panel.SetActive(false);
    }

    private T Show<T>() where T : Component
    {
        return ShowUI(typeof(T).Name).GetComponent<T>();
    }

    public void ShowLTMainUI()
    {
        ShowUI("LTMainUI");
    }

    public void ShowLTSelectRoleUI(bool withReward)
    {
        LTSelectRoleUI ui = Show<LTSelectRoleUI>();
        if (withReward)
            ui.RefreshUI();
        else
            ui.RefreshUINoReward();
    }

    public void HideLTSelectRoleUI()
    {
        HideUI("LTSelectRoleUI");
    }

    public void ShowLTCompanyServiceUI(ServiceUIType type)
    {
        Show<LTCompanyServiceUI>().SetType(type);
    }

    public void ShowLTVipUI(vipUIData data)
    {
        Show<LTVipUI>().data = data;
    }

    public void ShowLTRedeemCodeUI()
    {
        ShowUI("LTRedeemCodeUI");
    }

    public void ShowLTLevelMapUI()
    {
        ShowUI("LTLevelMapUI");
    }

    public void ShowLTPartnerUI()
    {
        ShowUI("LTPartnerUI");
    }

    public void ShowLTItemPackageUI(int itemId)
    {
        Show<LTItemPackageUI>().SetItem(itemId);
    }

    public void ShowLTRoleAttrUI(RoleAttrBlock block, BackUI backUI, int suitIndex)
    {
        Show<LTRoleAttrUI>().SetData(block, backUI, suitIndex);
    }

    public void ShowLTSingleItemPushUI(ItemPushData data)
    {
        Show<LTSingleItemPushUI>().SetData(data);
    }

    public void ShowLTItemDisplayUI(DisPlayItemData data)
    {
        Show<LTItemDisplayUI>().SetData(data);
    }

    public void ShowLTOnPressTipUI(int itemId, Vector3 pos)
    {
        Show<LTOnPressTipUI>().SetItem(itemId, pos);
    }

    public void HideLTOnPressTipUI()
    {
        HideUI("LTOnPressTipUI");
    }

    /// <summary>
    /// Shows a floating message; a line that has handed itself back is used again.
    /// </summary>
    public void ShowMsgLine(string msg)
    {
        GameObject line = freeMsgLines.Count > 0 ? freeMsgLines.Pop() : null;
        if (!line)
            line = Object.Instantiate(Resources.Load<GameObject>("UI/LTMsgLineItem"), UIRoot);
        line.SetActive(true);
        line.transform.SetAsLastSibling();
        line.GetComponent<LTMsgLineItem>().ShowMsg(msg, go =>
        {
            go.SetActive(false);
            freeMsgLines.Push(go);
        });
    }

    /// <summary>
    /// Makes, once, a child camera that renders the target.
    /// </summary>
    public void CreateEffectCamera(GameObject target)
    {
        if (target.transform.FindChild("EffectCamera") != null)
            return;
        GameObject cameraObject = new GameObject("EffectCamera");
        cameraObject.transform.SetParent(target.transform);
        cameraObject.AddComponent<Camera>();
    }
}
