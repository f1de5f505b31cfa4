/*
 * Per-frame dispatcher that turns ISelectStatus pointer state into raycast-driven click, drag and
 * hover callbacks on listeners registered by layer. RegisterLayer files each listener by the
 * interfaces it implements: click listeners by layer number, OR-ed into a click mask with a preset
 * layer set, and drag and hover listeners by layer name. Init must run before UpdateLoop, which
 * needs an enabled active camera and then updates status, click and drag, hover, and publishes a
 * PressKeyTopic on Escape. A press starts a drag on the nearest hit whose listener accepts it, and
 * a release clicks only if no stopped drag reports real movement. Click hits are tried nearest
 * first until something claims one, and every other click listener is told it was not hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Components.Cam;
using UnityEngine;

namespace Components.WorldInput
{
    /// <summary>
    /// 输入按键
    /// </summary>
    public enum InputKey
    {
        LeftMouse,
        RightMouse,
        None
    }
    
    public class WorldInputManager
    {
        private const float MaxDistance = 1000;
        /// <summary>
        /// Layers that are always clickable, even when no click listener is registered on them.
        /// </summary>
        private static readonly int PresetClickLayers = LayerMask.GetMask("Default", "Characters", "Cards", "Table", "Chip", "Room", "3DUI");
        
        private class RaycastHitComparer : IComparer<RaycastHit>
        {
            /// <summary>
            /// Sorts ascending by distance, because RaycastAll returns hits in no guaranteed order.
            /// </summary>
            public static readonly RaycastHitComparer Instance = new RaycastHitComparer();
            public int Compare(RaycastHit x, RaycastHit y)
            {
                return x.distance.CompareTo(y.distance);
            }
        }

        /// <summary>
        /// Replaced on every call to the counting CheckHit; returned counts index into this array,
        /// so it has to be read before the next call.
        /// </summary>
        private RaycastHit[] _hits = new RaycastHit[0];
        /// <summary>
        /// 应匹配的输入阶段
        /// </summary>
        public ISelectStatus selectStatus { get; private set; }

        private int _clickLayerMask;
        /// <summary>
        /// Keyed by the layer index from NameToLayer; the keys also feed _clickLayerMask.
        /// </summary>
        private readonly Dictionary<int, List<IClickListener>> _clickListeners = new Dictionary<int, List<IClickListener>>();
        private MultiHashMap<string, IDragListener> dragListeners = new MultiHashMap<string, IDragListener>();
        private MultiHashMap<string, IHoverListener> hoverListeners = new MultiHashMap<string, IHoverListener>();

        private Camera _cam
        {
            get => CameraManager.ActiveCamera;
        }

        private readonly Func<RaycastHit, bool> _onClick;

        public WorldInputManager(Func<RaycastHit, bool> onClick)
        {
            _onClick = onClick;
            // No listeners exist yet at construction, so the mask starts with only the presets.
            _clickLayerMask = GetLayerMask(PresetClickLayers, _clickListeners.Keys);
        }

        public void Init()
        {
            selectStatus = SelectStatus.Create();
        }

        public void UpdateLoop()
        {
            // Without a usable camera the status is not updated either, so phases from frames
            // without a camera are never seen.
            if (_cam == null || !_cam.enabled) return;
            selectStatus.UpdateStatus();
            UpdateClickAndDrag();
            UpdateHover();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                App.Topics.Publish(new PressKeyTopic(){KeyCode = KeyCode.Escape});
            }
        }

        private void UpdateHover()
        {
            var selectPosition = selectStatus.GetSelectPosition();
            if (!selectStatus.HoverTestValid()) return;

            IHoverListener hoveredObj = null;
            // Builds a mask from the registered hover layer names each frame and keeps only the
            // nearest hit.
            if (CheckHit(selectPosition, _cam, LayerMask.GetMask(hoverListeners.Keys.ToArray()), out RaycastHit hit))
            {
                hoveredObj = FindHoveredObject(hit);
            }
            foreach (var hoverObjPair in hoverListeners)
            {
                foreach (var hoverListener in hoverObjPair.Value)
                {
                    // Every hover listener is called on each valid frame, receiving null when
                    // nothing was hit or the hit object has no IHoverListener, so each listener
                    // must compare the argument with itself.
                    hoverListener.OnHover(hoveredObj);
                }
            }
        }

        private IHoverListener FindHoveredObject(RaycastHit hit)
        {
            var obj = hit.collider.gameObject;
            // Looks only on the collider's own GameObject, not its parents.
            return obj.GetComponent<IHoverListener>();
        }

        private void UpdateClickAndDrag()
        {
            bool preClick = false;
            bool doClick = false;
            var selectPosition = selectStatus.GetSelectPosition();

            if (FeatureConfig.IsMobile)
            {
                // On mobile, positions outside the screen bounds are ignored entirely.
                if (selectPosition.x < 0 || selectPosition.x > Screen.width || selectPosition.y < 0 || selectPosition.y > Screen.height)
                {
                    return;
                }
            }

            switch (selectStatus.GetSelectPhase())
            {
                case SelectPhase.Begin:
                    // With no drag listeners a press does nothing here; clicks are handled only on
                    // release.
                    if (dragListeners.IsEmpty) return;
                    preClick = true; break;
                case SelectPhase.Selecting:
                    bool isSelectingOverUI = selectStatus.IsSelectOverUI();
                    // Iterates copies so listeners can unregister during their callbacks.
                    foreach (var dragListener in dragListeners.ToArray())
                    {
                        foreach (var listener in dragListener.Value.ToArray())
                        {
                            if (listener.IsDragging)
                            {
                                // A mask of 0 means the listener gets DoDragging every frame with
                                // a default hit, without a raycast.
                                if (listener.LayerMaskOnDragging == 0)
                                {
                                    listener.DoDragging(selectPosition, default, isSelectingOverUI);
                                    continue;
                                }
                                if (CheckHit(selectPosition, _cam, listener.LayerMaskOnDragging, out RaycastHit hit))
                                {
                                    listener.DoDragging(selectPosition, hit, isSelectingOverUI);
                                }
                            }   
                        }
                    }
                    
                    break;
                case SelectPhase.End:
                    doClick = true;
                    foreach (var dragListener in dragListeners.SelectMany(kv => kv.Value).Where(listener => listener.IsDragging).ToArray())
                    {
                        // doClick stays true only if every active drag's StopDrag returns false;
                        // DragLineHitListener returns false when it never left pre-drag, so a tap
                        // still clicks.
                        doClick &= !dragListener.StopDrag(selectPosition);
                    }
                    break;
                case SelectPhase.Null:
                    return;
            }

            if (!preClick && !doClick) return;

            if (_cam == null || !_cam.enabled)
                return;

            // isOverUI describes the current frame, while pressOnUI is the value captured when the
            // press began.
            bool isOverUI = selectStatus.IsSelectOverUI();
            bool pressOnUI = selectStatus.IsSelectOverUIonSelectBegin();

            if (preClick)
            {
                var dragLayerMask = dragListeners.Keys.ToArray();
                // Raycasts against the layers of all drag listeners and sorts the hits nearest
                // first.
                int hitCount = CheckHit(selectPosition, _cam, LayerMask.GetMask(dragLayerMask));
                if (hitCount > 1)
                {
                    Array.Sort(_hits, 0, hitCount, RaycastHitComparer.Instance);
                }

                var preHit = false;
                for (int ii = 0; ii < hitCount; ++ii)
                {
                    RaycastHit hit = _hits[ii];
                    var layerName = LayerMask.LayerToName(hit.collider.gameObject.layer);
                    foreach (var listener in dragListeners[layerName])
                    {
                        try
                        {
                            // If a listener throws, the exception is logged and preHit keeps
                            // false, so the throw counts as declining.
                            preHit = listener.StartDrag(selectPosition, _cam, hit, isOverUI);
                        }
                        catch (Exception e)
                        {
                            DebugWrapper.LogException(e);
                        }

                        // The first listener to accept on the nearest accepting hit wins;
                        // remaining listeners and hits get nothing.
                        if (preHit)
                        {
                            break;
                        }
                    }

                    if (preHit)
                    {
                        break;
                    }
                }
            }

            if (doClick)
            {
                var hitCount = CheckHit(selectPosition, _cam, _clickLayerMask);
                if (hitCount > 1)
                {
                    Array.Sort(_hits, 0, hitCount, RaycastHitComparer.Instance);
                }

                var doHit = false;
                IClickListener hitListener = null;
                for (int ii = 0; ii < hitCount; ++ii)
                {
                    RaycastHit hit = _hits[ii];
                    var collider = hit.collider;
                    if (collider == null || collider.gameObject == null) continue;
                    int layer = collider.gameObject.layer;
                    // A click counts as over UI if the pointer is over UI now or was when the
                    // press began.
                    var pressOnUIFlag = isOverUI || pressOnUI;
                    if (_clickListeners.TryGetValue(layer, out List<IClickListener> listeners))
                    {
                        foreach (var listener in listeners.ToArray())
                        {
                            try
                            {
                                // The true argument marks an actual hit, and the return value says
                                // whether the listener consumed it.
                                doHit = listener.OnClick(true, hit, pressOnUIFlag);
                            }
                            catch (Exception e)
                            {
                                DebugWrapper.LogException(e);
                            }

                            if (doHit)
                            {
                                hitListener = listener;
                                break;
                            }
                        }
                    }

                    // The fallback handler is used only when no listener consumed this hit and the
                    // click is not over UI; returning true stops the search.
                    if (!doHit && !pressOnUIFlag)
                    {
                        doHit = _onClick?.Invoke(hit) ?? false;
                    }
                    if (doHit)
                    {
                        break;
                    }
                }
                // Every click listener except the one that consumed the hit receives
                // OnClick(false, default, isOverUI); when the fallback consumed it, hitListener is
                // null and all of them receive it.
                foreach (var listener in _clickListeners.Values
                    .SelectMany(list => list)
                    .Where(l => l != hitListener)
                    .ToArray())
                {
                    listener.OnClick(false, default, isOverUI);
                }
            }
        }

        private int CheckHit(Vector3 screenPos, Camera cam, int layerMask)
        {
            var ray = cam.ScreenPointToRay(screenPos);
            // RaycastAll allocates a new array on each call.
            _hits = Physics.RaycastAll(ray, MaxDistance, layerMask);
            return _hits.Length;
        }

        private bool CheckHit(Vector3 screenPos, Camera cam, int layerMask, out RaycastHit hit)
        {
            var ray = cam.ScreenPointToRay(screenPos);
            return Physics.Raycast(ray, out hit, MaxDistance, layerMask);
        }

        private int GetLayerMask(int presets, IEnumerable<int> add)
        {
            // Adds one bit per registered layer: layer 8 adds 1<<8 = 256 on top of the presets.
            return add.Aggregate(presets, (a, dynamicLayer) => a | (1 << dynamicLayer));
        }

        public void RegisterLayer(string layerName, object listener)
        {
            int layer = LayerMask.NameToLayer(layerName);
            if (listener is IClickListener clickListener)
            {
                if (!_clickListeners.TryGetValue(layer, out var list))
                {
                    list = new List<IClickListener>();
                    _clickListeners[layer] = list;
                    // The mask is rebuilt only when a new layer key appears.
                    _clickLayerMask = GetLayerMask(PresetClickLayers, _clickListeners.Keys);
                }

                list.Add(clickListener);
            }

            // A single object can land in all three listener maps at once.
            if (listener is IDragListener)
            {
                dragListeners.Add(layerName, listener as IDragListener);
            }

            if (listener is IHoverListener)
            {
                hoverListeners.Add(layerName, listener as IHoverListener);
            }
        }

        public void UnregisterLayer(string layerName, object listener)
        {
            int layer = LayerMask.NameToLayer(layerName);
            if (listener is IClickListener clickListener)
            {
                if (_clickListeners.TryGetValue(layer, out var list))
                {
                    list.Remove(clickListener);
                    if (list.Count == 0)
                    {
                        _clickListeners.Remove(layer);
                        // Rebuilt when a layer's last click listener is removed; the preset layers
                        // stay in the mask.
                        _clickLayerMask = GetLayerMask(PresetClickLayers, _clickListeners.Keys);
                    }
                }
            }

            if (listener is IDragListener)
            {
                dragListeners.Remove(layerName, listener as IDragListener);
            }

            if (listener is IHoverListener)
            {
                hoverListeners.Remove(layerName, listener as IHoverListener);
            }
        }
    }
}
