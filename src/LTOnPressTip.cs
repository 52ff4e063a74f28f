/*
 * Turns a held press on an item into a tooltip. Pointer down starts a timer, and Update shows the
 * tip once the hold passes durationThreshold. Pointer up or exit hides the tip only if it was
 * shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class LTOnPressTip : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {

	public float durationThreshold = 1.0f;

    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;

	private void Update() 
	{
        if(isPointerDown &&!longPressTriggered )
		{
            // The comparison is strict, so with 1.0 the tip appears on the first frame after more
            // than one second of holding, once per press.
            if (Time.time - timePressStarted > durationThreshold) 
				{
                    longPressTriggered = true;
					ShowTip();

			}
		}
	}

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("OnPointerUp");

        if (longPressTriggered ) 
		{
			HideTip();
        }

		isPointerDown = false;

    }

	public void OnPointerDown( PointerEventData eventData )
	{
		Debug.Log("OnPointerDown");

        timePressStarted = Time.time;
        isPointerDown = true;
		longPressTriggered = false;

	}

	public void OnPointerExit(PointerEventData eventData)
	{
		Debug.Log("OnPointerExit");

		if (longPressTriggered ) 
		{
			HideTip();
		}

		isPointerDown = false;

	}

	private void ShowTip()
	{
		// Needs an LTShowItemInfo on the same object for the item id and position.
		LTShowItemInfo itemShow = GetComponent<LTShowItemInfo>();
		int itemId = itemShow.ItemID;

		Vector3 viewportPoint = UIManagerExten.NgUICamera.WorldToViewportPoint(itemShow.transform.position);

		Canvas canvas = UIManagerExten.UiCanvas.GetComponent<Canvas>();
		Vector3 pos = new Vector3();
		if (canvas != null)
		{
			float canvasWidth = (canvas.transform as RectTransform).rect.width;
			float canvasHeight = (canvas.transform as RectTransform).rect.height;

			// Viewport coordinates run 0 to 1 from the bottom-left, and scaling by the canvas rect
			// gives canvas units. For example, viewport (0.5, 0.25) on a 1920x1080 canvas gives
			// (960, 270).
			float x = canvasWidth * viewportPoint.x;
			float y = canvasHeight * viewportPoint.y;

			pos = new Vector3(x,y,0);
		}        

		// Without a Canvas component, pos stays at zero.
		Singleton<sdUICharacter>.Instance.ShowLTOnPressTipUI(itemId,pos);
	}

	private void HideTip()
	{
		Singleton<sdUICharacter>.Instance.HideLTOnPressTipUI();
	}
}
