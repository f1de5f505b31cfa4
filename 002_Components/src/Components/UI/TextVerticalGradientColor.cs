using UnityEngine;
using UnityEngine.EventSystems;

namespace Components.UI
{
    /// <summary>A text's colour, blended from colorTop at its top to colorBottom at its bottom.</summary>
    public class TextVerticalGradientColor : UIBehaviour
    {
        public Color colorTop = Color.white;
        public Color colorBottom = Color.black;
    }
}
