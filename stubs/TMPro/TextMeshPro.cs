// Stand-in for TextMesh Pro (TMPro): UI text, its fonts and the input field. Nothing is drawn.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    /// <summary>A text; its font material holds the face texture.</summary>
    public class TMP_Text : MaskableGraphic
    {
        [System.NonSerialized] Material fontMat;

        public virtual string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }

        /// <summary>This text's own material instance, made on first use.</summary>
        public Material fontMaterial
        {
            get => fontMat ??= new Material((Shader)null) { name = (font != null ? font.name : "TMP") + " Material (Instance)" };
            set => fontMat = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>An input field: its text is the value typed, shown through textComponent.</summary>
    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string value = "";

        public TMP_Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int characterLimit { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        /// <summary>Setting it cuts it to characterLimit, shows it in textComponent and calls onValueChanged
        /// when it changed.</summary>
        public string text
        {
            get => value;
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (this.value == v) return;
                this.value = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField() { }
    }
}
