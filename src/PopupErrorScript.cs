using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A notice popup with a title and a message.
/// </summary>
public class PopupErrorScript : MonoBehaviour
{
    public Text textTitle;
    public Text textMessage;

    public void SetTitle(string title)
    {
        textTitle.text = title;
    }

    public void SetMessage(string message)
    {
        textMessage.text = message;
    }
}
