// Stand-in for UnityEngine.UI: the graphic base and the widgets the host reads and drives (text, buttons, input
// fields). Nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public bool raycastTarget { get; set; } = true;
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";

        /// <summary>The largest font size the text may grow to when it fits its rect.</summary>
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public bool IsInteractable() => interactable && isActiveAndEnabled;

        /// <summary>Makes this the selected widget of the event system; the host keeps no selection.</summary>
        public virtual void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string value = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        /// <summary>The most characters the user may type; 0 for no limit. Text set in code is not cut.</summary>
        public int characterLimit { get; set; }

        /// <summary>The Text that shows what is typed.</summary>
        public Text textComponent { get; set; }

        /// <summary>Starts editing: the host types into the field with its type command.</summary>
        public void ActivateInputField() { }

        /// <summary>Sets the text without invoking onValueChanged.</summary>
        public void SetTextWithoutNotify(string input) => value = input ?? "";

        public string text
        {
            get => value;
            set
            {
                var v = value ?? "";
                if (this.value == v) return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

}
