/*
 * Backs a chip button for taking chips out of a safe, showing its sprite and abbreviated value and
 * reporting SafeChipValue to a registered action on click; nothing is sent when no action is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SafeChipOutScript : MonoBehaviour
{
    public long SafeChipValue { set; get; }
    public GameObject _chip;

    private Action<long> buttonCallback;

    public void OnButtonClicked()
    {
        if (buttonCallback != null)
        {
            buttonCallback(this.SafeChipValue);
        }
    }

    public void SetOnButtonClicked(Action<long> callback)
    {
        this.buttonCallback = callback;
    }

    public void SetImageSprite(Sprite sprt)
    {
        _chip.GetComponent<Image>().sprite = sprt;
    }

    public void SetChipValue(long value)
    {
        _chip.transform.GetChild(0).GetComponent<Text>().text = TextUtils.AbbreviateNumber(value);
    }
}
