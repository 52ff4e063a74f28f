using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// One floating message line. Its fade timings default to 0.8 s shown and 0.5 s out.
/// </summary>
public class LTMsgLineItem : MonoBehaviour {


	public Text lb;
	public CanvasGroup group;

	private Sequence mSeq;

	private Vector3 mStartPos = new Vector3();

	private MsgLineCallback mCallback;

	private float showTime = 0.8f;

	private float outTime = 0.5f;

	public void ResetAniTime(float pshowTime,float poutTime)
	{
		showTime = pshowTime;
		outTime = poutTime;
	}


	/// <summary>
	/// Shows msg for showTime, then floats up and fades out over outTime, then hands this object to
	/// callback.
	/// </summary>
	public void ShowMsg(string msg, MsgLineCallback callback)
	{
		lb.text = msg;
		mCallback = callback;
		transform.localPosition = mStartPos;
		group.alpha = 1;
		mSeq = DOTween.Sequence();
		mSeq.AppendInterval(showTime);
		mSeq.Append(transform.DOLocalMoveY(100, outTime).SetRelative(true));
		mSeq.Join(group.DOFade(0, outTime));
		mSeq.OnComplete(OnAniComplete);
	}

	/// <summary>
	/// Hands this object back to mCallback, which must be set before the animation completes.
	/// </summary>
	private void OnAniComplete()
	{
		mCallback(gameObject);
	}

}
