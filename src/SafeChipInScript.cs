/*
 * Backs a chip button for putting chips into a safe: it shows the chip's sprite, abbreviated value
 * and available count, and reports SafeChipValue through a registered action when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SafeChipInScript : MonoBehaviour
{
    public long SafeChipValue { set; get; }
    public Text textCount;
    public GameObject _chip;

    private Action<long> buttonCallback;

    public void SetImageSprite(Sprite sprt)
    {
        _chip.GetComponent<Image>().sprite = sprt;
    }

    /// <summary>
    /// Sends SafeChipValue, which is set apart from the label written by SetChipValue.
    /// </summary>
    public void OnButtonSafeChipInClicked()
    {
        if (buttonCallback != null)
        {
            buttonCallback(this.SafeChipValue);
        }
    }

    public void SetChipValue(long value)
    {
        _chip.transform.GetChild(0).GetComponent<Text>().text = TextUtils.AbbreviateNumber(value);
    }

    public void SetSafeChipInCount(int count)
    {
        // For 3 the label reads "x3" and the chip is clickable; zero or a negative count blanks
        // the label and disables the chip.
        if (count > 0)
        {
            textCount.text = string.Format("x{0}", count);

            if (_chip != null)
            {
                _chip.GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            textCount.text = string.Empty;

            if (_chip != null)
            {
                _chip.GetComponent<Button>().interactable = false;
            }
        }
    }

    public void SetOnButtonClicked(Action<long> callback)
    {
        this.buttonCallback = callback;
    }
}
