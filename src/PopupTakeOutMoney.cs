/*
 * Holds the amount field of a take-out-money popup and reports a parsed integer through a
 * registered action, while the Max button only forwards to another registered action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupTakeOutMoney : MonoBehaviour
{
    public InputField inputFieldMoneyCount;

    private Action<int> _callback;
    private Action buttonMaxCallback;

    public void SetOnTakeOutCallback(Action<int> callback)
    {
        _callback = callback;
    }

    public void OnButtonGetClicked()
    {
        if (inputFieldMoneyCount != null && !String.IsNullOrEmpty(inputFieldMoneyCount.text))
        {
            // Non-numeric or out-of-range text such as "12a" or "3000000000" is ignored.
            // Negative numbers are accepted.
            int count;
            if (Int32.TryParse(inputFieldMoneyCount.text, out count) && _callback != null)
            {
                // The field is cleared before the action runs, so for the text "500" the action
                // gets 500 and sees an empty field.
                ResetInputFieldMoneyCount();
                _callback(count);
            }
        }
    }

    public void SetOnButtonMaxCallback(Action callback)
    {
        buttonMaxCallback = callback;
    }
    
    public void OnButtonMaxClicked()
    {
        if (buttonMaxCallback != null)
        {
            buttonMaxCallback();
        }
    }

    /// <summary>
    /// Writes the plain integer text, e.g. 2500 becomes "2500", which OnButtonGetClicked can parse
    /// back.
    /// </summary>
    public void SetInputFieldMoneyCount(int count)
    {
        if (inputFieldMoneyCount != null)
        {
            inputFieldMoneyCount.text = count.ToString();
        }
    }

    public void ResetInputFieldMoneyCount()
    {
        if (inputFieldMoneyCount != null)
        {
            inputFieldMoneyCount.text = string.Empty;
        }
    }
}
