/*
 * Drives a change-name popup: Start localizes the input placeholder, SetNoticeChangeName picks the
 * free or gold note, and the confirm button hands the typed name to the action registered through
 * SetChangeNameCallback. A non-empty name is sent, then the field is cleared and the popup hidden;
 * an empty one spawns a notice popup instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelChangeNameScript : MonoBehaviour
{
    public GameObject popupChangeName;
    public InputField inputFieldChangeName;
    public Text textNoticeChangeName;
    public GameObject popupNotice;

    /// <summary>
    /// Set only through SetChangeNameCallback; while it is null, a non-empty name does nothing and
    /// the popup stays open.
    /// </summary>
    private Action<string> changeNameCallback;

    // Use this for initialization
    void Start()
    {
        inputFieldChangeName.placeholder.GetComponent<Text>().text = LanguageHelper.GetText(LanguageHelper.ENTER_NAME, "Enter name...");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetNoticeChangeName(bool isFree)
    {
        if (isFree)
        {
            textNoticeChangeName.text = LanguageHelper.GetText(LanguageHelper.ONE_FREE_TIME_EDIT_NAME, TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_FREE);
        }
        else
        {
            // The gold note is shown as fixed text, not looked up through LanguageHelper like the
            // free note.
            textNoticeChangeName.text = TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_GOLD;
        }
    }

    public void OnButtonSetChangeNameClicked()
    {
        if (inputFieldChangeName != null)
        {
            if (!string.IsNullOrEmpty(inputFieldChangeName.text))
            {
                if (changeNameCallback != null)
                {
                    changeNameCallback(inputFieldChangeName.text);
                    inputFieldChangeName.text = string.Empty;
                    popupChangeName.SetActive(false);
                }
            }
            else
            {
                // Empty input keeps the popup open and stacks a fresh notice instance under it on
                // every click.
                var popup = Instantiate(popupNotice);
                popup.GetComponent<PopupErrorScript>().SetTitle(LanguageHelper.GetText(LanguageHelper.NOTICE, "Notice"));
                popup.GetComponent<PopupErrorScript>().SetMessage(LanguageHelper.GetText(LanguageHelper.PLEASE_ENTER_NEW_NAME, TextDefined.TEXT_MSG_ENTER_NAME));
                popup.transform.SetAsLastSibling();
                popup.transform.SetParent(popupChangeName.transform, false);
            }
        }
    }

    public void SetChangeNameCallback(Action<string> callback)
    {
        this.changeNameCallback = callback;
    }
}
