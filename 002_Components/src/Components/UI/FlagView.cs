using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Components.UI
{
    /// <summary>
    /// A part of a view that is shown or hidden as a flag says, with a text it may show and a button it may
    /// have. Shown, its graphics fade in over fadeTime unless ignoreDelta is -1. Each method gives the view back,
    /// so calls chain.
    /// </summary>
    public class FlagView : MonoBehaviour
    {
        public Button btn;
        [SerializeField] private Text text;
        [SerializeField] private float fadeTime = 0.2f;

        public FlagView Show(bool show = true, int ignoreDelta = 0)
        {
            DOTween.Kill(this, true);
            gameObject.SetActive(show);
            if (show && ignoreDelta >= 0 && fadeTime > 0)
                foreach (var graphic in GetComponentsInChildren<Graphic>())
                {
                    var color = graphic.color;
                    var alpha = color.a;
                    color.a = 0;
                    graphic.color = color;
                    graphic.DOFade(alpha, fadeTime).SetId(this);
                }
            return this;
        }

        /// <summary>Sets the text; whether the view shows stays as it is.</summary>
        public FlagView Show(string text)
        {
            this.text.text = text;
            return this;
        }

        /// <summary>The button's click calls the action, in place of what it called before.</summary>
        public FlagView SetSingleListener(UnityAction action)
        {
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(action);
            return this;
        }
    }
}
