// Unity engine stand-in: the uGUI members the scripts use (Text, Image, Button, InputField) and the
// EventSystems pointer interfaces, which the host calls on a press.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic, IPlaceholderArt
    {
        public Sprite sprite;
        /// <summary>
        /// When no sprite is set, this stub creates a new one named after its game object, whereas
        /// Unity's Image never assigns a sprite on its own.
        /// </summary>
        void IPlaceholderArt.FillArt() { if (sprite == null) sprite = new Sprite { name = gameObject.name }; }
    }

    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
