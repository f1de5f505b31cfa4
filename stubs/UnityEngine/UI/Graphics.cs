// Stand-in for UnityEngine.UI: images, masks and the layout calls. Nothing is drawn.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class MaskableGraphic : Graphic { }

    /// <summary>Shows a sprite.</summary>
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>Shows a texture.</summary>
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    /// <summary>Clips its children to the graphic on the same object, which is drawn only with showMaskGraphic.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
        public Graphic graphic => GetComponent<Graphic>();
        public RectTransform rectTransform => (RectTransform)transform;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }

        /// <summary>Sizes the rect on each fitted axis to the union of its active children's rects.</summary>
        internal void Fit()
        {
            var rt = (RectTransform)transform;
            var children = rt.Cast<Transform>().OfType<RectTransform>().Where(c => c.gameObject.activeSelf).ToList();
            if (children.Count == 0) return;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var c in children)
            {
                var r = c.rect;
                var p = (Vector2)c.localPosition;
                minX = Mathf.Min(minX, p.x + r.xMin * c.localScale.x);
                maxX = Mathf.Max(maxX, p.x + r.xMax * c.localScale.x);
                minY = Mathf.Min(minY, p.y + r.yMin * c.localScale.y);
                maxY = Mathf.Max(maxY, p.y + r.yMax * c.localScale.y);
            }
            if (horizontalFit != FitMode.Unconstrained) rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxX - minX);
            if (verticalFit != FitMode.Unconstrained) rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, maxY - minY);
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Runs the size fitters in the rect's hierarchy now, the innermost first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (var f in layoutRoot.GetComponentsInChildren<ContentSizeFitter>().Reverse()) f.Fit();
        }
    }
}
