using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every panel. Awake wires each child Button to OnButtonClicked; a "close" button and the
/// back key reach OnClickCancel, which hides the panel unless a panel overrides it.
/// </summary>
public class RPGPanelBase<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance;

    public virtual void Awake()
    {
        Instance = this as T;
        foreach (Button btn in GetComponentsInChildren<Button>(true))
        {
            Button button = btn;
            button.onClick.AddListener(() => OnButtonClicked(button));
        }
    }

    public virtual void OnEnable()
    {
        UIManagerExten.OnPanelShown(gameObject);
        LLogPageManager.Instance.RecordPage(typeof(T).Name, getExtraLogString());
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnButtonClicked(Button btn)
    {
        if (btn.name == "close")
            OnClickCancel();
    }

    public virtual void OnClickCancel()
    {
        gameObject.SetActive(false);
    }

    public Transform getPanelObject(string name)
    {
        return ToolsExtend.FindChildByName(transform, name);
    }

    public U getPanelObject<U>(string name) where U : Component
    {
        return getPanelObject(name).GetComponent<U>();
    }

    protected virtual string getExtraLogString()
    {
        return string.Empty;
    }
}
