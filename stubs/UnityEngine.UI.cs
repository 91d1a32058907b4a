// Stand-in for Unity's UI packages (UnityEngine.UI and UnityEngine.EventSystems): the widgets keep
// what they are set to and draw nothing; the EventSystem keeps the selection and tells the objects
// that lose and gain it.
namespace UnityEngine.UI
{
    /// <summary>
    /// Anything drawn on a canvas, with its tint.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
        public Graphic placeholder;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    /// <summary>
    /// Holds the selected object: selecting another sends OnDeselect to the old one's handlers, then
    /// OnSelect to the new one's.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            if (currentSelectedGameObject != null)
            {
                foreach (IDeselectHandler handler in currentSelectedGameObject.GetComponents<IDeselectHandler>())
                {
                    handler.OnDeselect(new BaseEventData(this));
                }
            }
            currentSelectedGameObject = selected;
            if (selected != null)
            {
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(new BaseEventData(this));
                }
            }
        }
    }
}
