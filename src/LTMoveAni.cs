/*
 * Bobs its transform up and down forever with a linear DOTween yoyo, started when the object is
 * enabled.
 */
using UnityEngine;
using DG.Tweening;

public class LTMoveAni : MonoBehaviour
{
    public float delDistance = 10;
    public float duration = 0.5f;

    public bool isRelative = false;

    Tweener mTwn;

    public void OnEnable()
    {
        DoAni();
    }

    public void DoAni()
    {
        // Built only while mTwn is null, so re-enabling does not stack a second tween.
        if (mTwn == null)
        {
            // Relative mode moves from the current local Y by delDistance and back. Absolute mode
            // snaps x and y to zero and moves between Y 0 and delDistance.
            if (isRelative)
            {
                mTwn = transform.DOLocalMoveY(delDistance, duration)
                   .SetLoops(-1, LoopType.Yoyo)
                   .SetEase(Ease.Linear)
                   .SetRelative(true);
            }
            else
            {
                transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
                mTwn = transform.DOLocalMoveY(delDistance, duration)
                   .SetLoops(-1, LoopType.Yoyo)
                   .SetEase(Ease.Linear);
            }
        }
    }

    [ContextMenu("刷新")]
    public void ResetAni()
    {
        if (mTwn != null)
        {
            // Killed without completing and the position is reset, so the rebuilt tween starts
            // from Y 0 in absolute form, whatever isRelative holds.
            mTwn.Kill(false);
            transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
            mTwn = null;
        }

        mTwn = transform.DOLocalMoveY(delDistance, duration)
             .SetLoops(-1, LoopType.Yoyo)
             .SetEase(Ease.Linear);
    }
}  
