using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the UI root: holds its canvas and camera, and sends the back key to the last shown panel
/// that is still shown; a view with no script of its own is just hidden.
/// </summary>
public class UIManagerExten : MonoBehaviour
{
    public static GameObject UiCanvas;
    public static Camera NgUICamera;

    public Camera uiCamera;

    private static List<GameObject> shownPanels = new List<GameObject>();

    void Awake()
    {
        UiCanvas = gameObject;
        NgUICamera = uiCamera;
    }

    public static void OnPanelShown(GameObject panel)
    {
        shownPanels.RemoveAll(p => !p || p == panel);
        shownPanels.Add(panel);
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;
        GameObject top = shownPanels.FindLast(p => p && p.activeInHierarchy);
        if (top && top.GetComponent<MonoBehaviour>() != null)
            top.SendMessage("OnClickCancel");
        else if (top)
            top.SetActive(false);
    }
}
