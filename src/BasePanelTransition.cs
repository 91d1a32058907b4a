using System;
using UnityEngine;

/// <summary>
/// Shows and hides a panel through its root panelBaseTransition, and tells the callback set through
/// SetPanelShowingCallback each time.
/// </summary>
public class BasePanelTransition : MonoBehaviour
{
    public GameObject panelBaseTransition;

    private Action<bool> panelShowingCallback;

    public void SetPanelShowingCallback(Action<bool> callback)
    {
        panelShowingCallback = callback;
    }

    public void ShowPanel()
    {
        SetShowing(true);
    }

    public void HidePanel()
    {
        SetShowing(false);
    }

    private void SetShowing(bool isShowing)
    {
        panelBaseTransition.SetActive(isShowing);
        if (panelShowingCallback != null)
        {
            panelShowingCallback(isShowing);
        }
    }
}
