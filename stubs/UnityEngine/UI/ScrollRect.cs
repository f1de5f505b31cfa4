// Stand-in for UnityEngine.UI: the scroll view and its scrollbars. The scroll position is the content's place in
// the viewport, as in Unity; there is no dragging or inertia.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }

        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        RectTransform ViewRect => viewport != null ? viewport : (RectTransform)transform;

        /// <summary>0 shows the content's left (bottom) edge, 1 its right (top) edge.</summary>
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }

        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        /// <summary>The content's rect in the viewport's space.</summary>
        Rect ContentBounds()
        {
            var r = content.rect;
            var view = ViewRect;
            Vector2 a = view.InverseTransformPoint(content.TransformPoint(r.min)), b = view.InverseTransformPoint(content.TransformPoint(r.max));
            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
        }

        static float Axis(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        float GetNormalizedPosition(int axis)
        {
            if (content == null) return 0;
            var cb = ContentBounds();
            var vb = ViewRect.rect;
            var hidden = Axis(cb.size, axis) - Axis(vb.size, axis);
            if (hidden <= 0.001f) return Axis(vb.min, axis) > Axis(cb.min, axis) + 0.001f ? 1 : 0;
            return (Axis(vb.min, axis) - Axis(cb.min, axis)) / hidden;
        }

        void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            var cb = ContentBounds();
            var vb = ViewRect.rect;
            var hidden = Axis(cb.size, axis) - Axis(vb.size, axis);
            var shift = Axis(vb.min, axis) - value * hidden - Axis(cb.min, axis);
            if (Mathf.Abs(shift) < 0.01f) return;
            var p = content.anchoredPosition;
            if (axis == 0) p.x += shift;
            else p.y += shift;
            content.anchoredPosition = p;
            // onValueChanged fires at once inside this setter; Unity fires it later, from the
            // scroll view's per-frame late update, which also keeps the scrollbars in step.
            onValueChanged.Invoke(normalizedPosition);
        }
    }

    /// <summary>
    /// Scrollbar has no members here, unlike Unity's with its value, size and change event, and
    /// this stub's scroll view never reads or moves one.
    /// </summary>
    public class Scrollbar : Selectable { }
}
