using UnityEngine;

namespace Components.WorldInput
{
    /// <summary>
    /// Drags what a press hits in the layer it is registered for.
    /// </summary>
    public interface IDragListener
    {
        /// <summary>True when the listener takes the press as the start of a drag.</summary>
        bool StartDrag(Vector3 mousePos, Camera camera, RaycastHit hit, bool isOverUI);

        void DoDragging(Vector3 mousePos, RaycastHit hit, bool isOverUI);

        /// <summary>True when it was a drag, which cancels the click.</summary>
        bool StopDrag(Vector3 mousePos);

        bool IsDragging { get; }

        /// <summary>The layers hit while dragging; 0 for none.</summary>
        int LayerMaskOnDragging { get; }
    }
}
