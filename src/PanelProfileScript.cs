/*
 * Runs the profile panel: the avatar picker, name, ID and the same change-name flow as the
 * standalone popup. Start hooks OnShow to the panel transition, so each time the panel appears it
 * marks the avatar whose index equals the server user variable and refreshes whether renaming is
 * free. SetAvatarList builds the picker; selecting an item records currentIndex and forwards it,
 * and the Set button sends that index only when it differs from the server's avatar type. Name and
 * avatar changes go out through actions the owner registers with SetOnChangeName and
 * SetOnChangeAvatar.
 */
using System;
using Sfs2X.Entities.Variables;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelProfileScript : MonoBehaviour
{
    public BasePanelTransition basePanelTransition;
    public Text textPanelTitle;
    public GameObject panelName;
    public TextMeshProUGUI textTMProName;
    public GameObject imageEdit;
    public GameObject panelAvatar;
    public TextMeshProUGUI textID;
    public Image imageVipIcon;
    public Button buttonSetAvatar;
    public GameObject avatarItemPrefab;
    public Transform transformAvatar;
    private Action<int> onSelectCallback;
    private Action<int> onSetAvatarCallback;

    public GameObject popupChangeName;
    public InputField inputFieldChangeName;
    public Text textNoticeChangeName;
    private Action<string> changeNameCallback;
    public GameObject popupNotice;

    /// <summary>
    /// Written only by the selection closure built in SetAvatarList, and it starts at -1 before any
    /// pick.
    /// </summary>
    private int currentIndex = -1;

    // Use this for initialization
    void Start()
    {
        textPanelTitle.text = TextDefined.TITLE_PROFILE;
        basePanelTransition.SetPanelShowingCallback((isShowing) =>
        {
            OnPanelShowing(isShowing);
        });
        inputFieldChangeName.placeholder.GetComponent<Text>().text = LanguageHelper.GetText(LanguageHelper.ENTER_NAME, "Enter name...");
    }

    private void OnPanelShowing(bool isShowing)
    {
        if (isShowing)
        {
            OnShow();
        }
    }

    public void SetAvatarList(List<Sprite> avatars, int currentAvatarType)
    {
        if (avatars != null)
        {
            // Index is the list position, so a null sprite is skipped without shifting later
            // indexes: for [a, null, c] the items get 0 and 2.
            for (int i = 0; i < avatars.Count; i++)
            {
                if (avatars[i] != null)
                {
                    GameObject go = Instantiate(avatarItemPrefab);
                    AvatarItemScript item = go.GetComponent<AvatarItemScript>();
                    item.imageAvatar.sprite = avatars[i];
                    item.Index = i;
                    // The closure stores the index before forwarding it, so the Set button can use
                    // it even when no select action is registered.
                    item.SetOnSelectCallback((int idx) =>
                    {
                        currentIndex = idx;
                        if (onSelectCallback != null)
                        {
                            onSelectCallback(idx);
                        }
                    });
                    go.transform.SetParent(transformAvatar, false);
                }
            }
        }
    }

    public void SetOnSelectedCallback(Action<int> callback)
    {
        this.onSelectCallback = callback;
    }

    protected void OnShow()
    {
        if (ServerConnection.Instance.sfs != null)
        {
            // The item whose Index equals the user's avatar-type variable is marked, e.g. a value
            // of 2 marks the item built from avatars[2], and the loop stops at the first match.
            Variable avatarType = ServerConnection.Instance.sfs.MySelf.GetVariable(UserDef.USER_AVATAR_TYPE_VARIABLE);

            foreach (Transform avatarItem in transformAvatar)
            {
                if (avatarItem.GetComponent<AvatarItemScript>().Index == avatarType.GetIntValue())
                {
                    avatarItem.GetComponent<AvatarItemScript>().SetCurrentAvatar();
                    break;
                }
            }
        }

        if (ServerConnection.Instance.IsFreeChangeName())
        {
            panelName.GetComponent<Button>().interactable = true;
            imageEdit.SetActive(true);
        }

        // Enables the name panel and edit icon only when the server reports a free rename, and
        // swaps the note text to match.
        SetNoticeChangeName(ServerConnection.Instance.IsFreeChangeName());
    }

    public void SetAvatar(string avatar, int avatarType)
    {
        panelAvatar.GetComponent<AvatarScript>().LoadAvatar(avatar, avatarType);
    }

    public void SetName(string name)
    {
        textTMProName.text = TextUtils.FormatName(name, 15);
    }

    public void SetID(int id)
    {
        textID.text = id.ToString();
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
                var popup = Instantiate(popupNotice);
                popup.GetComponent<PopupErrorScript>().SetTitle(LanguageHelper.GetText(LanguageHelper.NOTICE, "Notice"));
                popup.GetComponent<PopupErrorScript>().SetMessage(LanguageHelper.GetText(LanguageHelper.PLEASE_ENTER_NEW_NAME, TextDefined.TEXT_MSG_ENTER_NAME));
                popup.transform.SetAsLastSibling();
                // Unlike the standalone popup, the notice is parented under the panel transition's
                // root rather than under the change-name popup.
                popup.transform.SetParent(basePanelTransition.panelBaseTransition.transform, false);
            }
        }
    }

    public void SetNoticeChangeName(bool isFree)
    {
        // The name panel is clickable, and the edit icon visible, only while the rename is free.
        panelName.GetComponent<Button>().interactable = isFree;
        imageEdit.SetActive(isFree);

        if (isFree)
        {
            textNoticeChangeName.text = LanguageHelper.GetText(LanguageHelper.ONE_FREE_TIME_EDIT_NAME, TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_FREE);
        }
        else
        {
            textNoticeChangeName.text = TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_GOLD;
        }
    }

    public void OnButtonSetClicked()
    {
        // onSetAvatarCallback must be registered through SetOnChangeAvatar before this runs;
        // picking the avatar already in use sends nothing.
        if (ServerConnection.Instance.GetAvatarType() != currentIndex)
        {
            onSetAvatarCallback(currentIndex);
        }
    }

    public void SetOnChangeAvatar(Action<int> callback)
    {
        this.onSetAvatarCallback = callback;
    }

    public void SetOnChangeName(Action<string> callback)
    {
        this.changeNameCallback = callback;
    }
}
