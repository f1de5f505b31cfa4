/*
 * Turns a drag that starts on one layer into a series of evenly spaced raycast hits on other
 * layers. It registers with the world input manager under startDragLayer in Start and unregisters
 * in OnDestroy. The manager then calls StartDrag, DoDragging during the drag, and StopDrag.
 * DoDragging steps a sample point from the last sampled position toward the mouse in fixed pixel
 * increments and raycasts at each step, so fast mouse movement still yields hits at regular
 * spacing.
 */
using System;
using UnityEngine;

namespace Components.WorldInput
{
    public class DragLineHitListener : MonoBehaviour, IDragListener 
    {
        /// <summary>
        /// Step length in pixels for a 1920-wide screen, scaled by screen width in Start: 40 on a
        /// 1280-wide screen becomes 40*1280/1920 ≈ 26.7 pixels.
        /// </summary>
        public float precision = 40;

        public string startDragLayer;
        public string[] draggingLayers;

        public Action<RaycastHit> OnPreStart;
        public Action<RaycastHit> OnStart;

        public Action<RaycastHit> OnDraging;
        public Action OnStop;


        private void Start()
        {
            App.WorldInputManager.RegisterLayer(startDragLayer, this);
            LayerMaskOnDragging = LayerMask.GetMask(draggingLayers);
            // Computed only once, so a resolution change after Start keeps the old step length.
            precisionForAllResolution = precision * Screen.width / 1920;
        }

        private void OnDestroy()
        {
            App.WorldInputManager.UnregisterLayer(startDragLayer, this);
        }


        private Vector3 oldPos;
        private Camera _camera;
        private float precisionForAllResolution;
        private bool _isInPreDrag;
        public bool StartDrag(Vector3 mousePos, Camera camera, RaycastHit hit, bool isOverUI)
        {
            // Returning false lets the manager offer the hit to the next listener.
            if (isOverUI)
            {
                return false;
            }
            oldPos = mousePos;
            _camera = camera;
            OnPreStart?.Invoke(hit);
            // The drag stays in pre-drag until the mouse moves one full step, so OnStart is
            // deferred until then.
            _isInPreDrag = true;
            IsDragging = true;
            return true;
        }

        public void DoDragging(Vector3 mousePos, RaycastHit hit, bool isOverUI)
        {
            if (isOverUI || hit.collider == null)
            {
                return;
            }
            // Example: with a 40 px step and the mouse 100 px away, the loop samples at 40 and 80
            // px and stops; the remaining 20 px carry over to the next call.
            while ((oldPos - mousePos).sqrMagnitude > precisionForAllResolution * precisionForAllResolution)
            {
                if (_isInPreDrag)
                {
                    _isInPreDrag = false;
                    IsDragging = true;
                    OnStart?.Invoke(hit);
                }
                oldPos += (mousePos - oldPos).normalized * precisionForAllResolution;
                // Raycasts only against draggingLayers, and a step with no hit is skipped without
                // a callback.
                if (CheckHit(oldPos, _camera, LayerMaskOnDragging, out RaycastHit hitOld))
                {
                    OnDraging?.Invoke(hitOld);   
                }
            }

        }

        public bool StopDrag(Vector3 mousePos)
        {
            IsDragging = false;
            OnStop?.Invoke();
            // Returns false when the drag never left pre-drag; the manager then still treats the
            // release as a click.
            if (_isInPreDrag)
            {
                _isInPreDrag = false;
                return false;
            }
            return true;
        }

        public bool IsDragging { get; private set; }
        public int LayerMaskOnDragging { get; private set; }
        private bool CheckHit(Vector3 screenPos, Camera cam, int layerMask, out RaycastHit hit)
        {
            var ray = cam.ScreenPointToRay(screenPos);
            // Rays reach at most 1000 units.
            return Physics.Raycast(ray, out hit, 1000, layerMask);
        }
    }
}
