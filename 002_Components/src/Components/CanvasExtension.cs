using UnityEngine;

namespace Components
{
    public static class CanvasExtension
    {
        /// <summary>The root canvas of the UI tree the transform is in; null outside of one.</summary>
        public static Canvas GetRootCanvas(this Transform transform)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null)
                    return canvas.rootCanvas;
            }
            return null;
        }
    }
}
