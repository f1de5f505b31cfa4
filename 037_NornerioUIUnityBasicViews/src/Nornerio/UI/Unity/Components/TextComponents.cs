using Nornerio.ClojureTool;
using TMPro;
using UnityEngine;
using Keyword = clojure.lang.Keyword;

namespace Nornerio.UI.Unity.Components {
    public static class TextComponents {
        private static readonly Keyword KeyText = Clj.Keyword("text");

        /// <summary>The material texture that fills the glyphs.</summary>
        private const string FaceTex = "_FaceTex";

        /// <summary>
        /// Sets the text (:text, any value as its text) and its :color. With def, a field missing from data
        /// takes its default (no text, white); without, the text keeps what it has.
        /// </summary>
        public static void UpdateText(TMP_Text text, object data, bool def) {
            var value = data.Get(KeyText);
            if (value != null || def) {
                text.text = value.CastString("");
            }

            var color = data.Get(UIField.Color);
            if (color != null || def) {
                text.color = color.CastString().ToColor(Color.white);
            }
        }

        /// <summary>
        /// Sets the text as UpdateText with defaults, and fills its glyphs with faceTex (null gives the plain
        /// fill).
        /// </summary>
        public static void UpdateText(TMP_Text text, object data, Texture faceTex) {
            UpdateText(text, data, def: true);
            text.fontMaterial.SetTexture(FaceTex, faceTex);
        }
    }
}
