using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales the model holder in from nothing over aniTime.
/// </summary>
public class RoleScaleShowAni : MonoBehaviour
{
    public float aniTime = 0.5f;

    private Tweener tween;

    public void ReSetTrans()
    {
        if (tween != null)
            tween.Kill(false);
        tween = null;
        transform.localScale = Vector3.one;
    }

    public void DoAni()
    {
        ReSetTrans();
        transform.localScale = Vector3.zero;
        tween = transform.DOScale(Vector3.one, aniTime);
    }
}

/// <summary>
/// Gives every canvas below it this sorting order.
/// </summary>
public class UIDepth : MonoBehaviour
{
    public int sortingOrder;

    public void setDepth()
    {
        foreach (Canvas canvas in GetComponentsInChildren<Canvas>(true))
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder;
        }
    }
}

public class LTGuideTrigger : MonoBehaviour
{
}

public class LTShowItemInfo : MonoBehaviour
{
    public int ItemID;
}

public class PayBtnCmpt : MonoBehaviour
{
    public Text payDes;

    public void RefreshBtn(LPayItem item)
    {
        payDes.text = item == null ? string.Empty : item.price.ToString();
    }
}

/// <summary>
/// Shows an effect under a parent, replacing the one it showed last.
/// </summary>
public class EffectItemControl
{
    private GameObject lastEffect;

    public void Show(string path, Transform parent)
    {
        if (lastEffect)
            Object.Destroy(lastEffect);
        lastEffect = Object.Instantiate(Singleton<ResourceMgr>.Instance.LoadEffect(path), parent);
    }
}
