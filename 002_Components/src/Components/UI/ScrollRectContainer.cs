using UnityEngine;
using UnityEngine.UI;

namespace Components.UI
{
    /// <summary>
    /// Masks the 3D objects in a scroll view's content as the view's mask does its UI: a renderer shows only
    /// while its position lies inside the viewport.
    /// </summary>
    public class ScrollRectContainer : MonoBehaviour
    {
        [SerializeField] private ScrollRect scrollRect;

        public void Update3DMasks()
        {
            if (scrollRect == null || scrollRect.content == null) return;
            var viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
            var rect = viewport.rect;
            foreach (var renderer in scrollRect.content.GetComponentsInChildren<Renderer>(true))
            {
                var local = viewport.InverseTransformPoint(renderer.transform.position);
                renderer.enabled = local.x >= rect.xMin && local.x <= rect.xMax && local.y >= rect.yMin && local.y <= rect.yMax;
            }
        }
    }
}
