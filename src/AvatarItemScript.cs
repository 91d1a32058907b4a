/*
 * Tints an avatar entry green while it is the EventSystem's selected object and white once it
 * loses selection. On selection it also passes its Index to the callback registered through
 * SetOnSelectCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AvatarItemScript : MonoBehaviour, ISelectHandler, IDeselectHandler {
    public GameObject avatarItem;
    public Image imageAvatar;
    public int Index { get; set; }

    Action<int> avatarItemCallback;

    void Start() {
    }

    public void SetCurrentAvatar() {
        // Makes avatarItem the EventSystem's current selection, so the previously selected object
        // gets a deselect event and select handlers on avatarItem run.
        EventSystem.current.SetSelectedGameObject(avatarItem);
    }

    public void OnAvatarSelected() {
    }

    public void OnAvatarDeselected() {
        avatarItem.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void SetOnSelectCallback(Action<int> callback) {
        avatarItemCallback = callback;
    }

    public void OnPointerDown(PointerEventData eventData) {
        avatarItem.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
    }

    public void OnSelect(BaseEventData eventData) {
        avatarItem.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
        // With no registered callback, selection only changes the tint.
        if (avatarItemCallback != null) {
            avatarItemCallback(Index);
        }
    }

    public void OnDeselect(BaseEventData eventData) {
        avatarItem.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void OnPointerClick(PointerEventData eventData) {
        avatarItem.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
    }
}
