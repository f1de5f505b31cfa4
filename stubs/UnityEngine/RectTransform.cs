// Stand-in for UnityEngine: the transform of a UI object, a rectangle placed by anchors and pivot in its parent's.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>The size less the part the anchors give (the full size while both anchors are at one point).</summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);

        /// <summary>The rectangle in this object's own space, its origin at the pivot.</summary>
        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-Vector2.Scale(pivot, size), size);
            }
        }

        /// <summary>The point in the parent's rectangle that the anchors and pivot give.</summary>
        Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var anchor = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return pr.min + Vector2.Scale(pr.size, anchor);
            }
        }

        float z;

        /// <summary>The pivot's position relative to the anchor reference point; it stays when the parent's rect
        /// changes, so the local position follows the anchors.</summary>
        public Vector2 anchoredPosition { get; set; }

        public override Vector3 localPosition
        {
            get
            {
                var p = AnchorReference + anchoredPosition;
                return new Vector3(p.x, p.y, z);
            }
            set
            {
                anchoredPosition = (Vector2)value - AnchorReference;
                z = value.z;
            }
        }

        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            var parentSize = ParentRect.size;
            var d = sizeDelta;
            if (axis == Axis.Horizontal) d.x = size - parentSize.x * (anchorMax.x - anchorMin.x);
            else d.y = size - parentSize.y * (anchorMax.y - anchorMin.y);
            sizeDelta = d;
        }

        public enum Axis { Horizontal = 0, Vertical = 1 }
    }
}
