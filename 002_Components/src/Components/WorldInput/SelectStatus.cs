/*
 * Reduces the primary pointer to a per-frame phase, a screen position and over-UI flags, for both
 * mouse and touch. Create returns mouse status on PC, after enabling touch-to-mouse simulation. It
 * returns multi-touch status where touch is supported and the device is Android, multi-touch is
 * enabled or mouse simulation is off, and mouse status otherwise. UpdateStatus must run once per
 * frame before the getters, because phase and UI flags are refreshed only there. Both
 * implementations are structs, so state persists only through a single stored variable or a boxed
 * interface reference.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.Assertions;

namespace Components.WorldInput
{
    public enum SelectPhase
    {
        /// <summary>
        /// No pointer press this frame.
        /// </summary>
        Null,
        Begin,
        Selecting,
        End
    }

    public interface ISelectStatus
    {
        void UpdateStatus();
        SelectPhase GetSelectPhase();
        Vector3 GetSelectPosition();
        bool IsSelectOverUI();
        bool IsSelectOverUIonSelectBegin();

        /// <summary>
        /// Mouse status allows hover only when no left-button activity happens this frame; touch
        /// status allows it only while a finger is down.
        /// </summary>
        bool HoverTestValid();
    }

    public static class SelectStatus
    {
        public static ISelectStatus Create()
        {
            if (FeatureConfig.IsPC)
            {
                Input.simulateMouseWithTouches = true;
                return new MouseSelectStatus();
            }

            // If touch is supported but none of the three conditions hold, control falls through
            // to mouse status.
            if (Input.touchSupported)
                if (FeatureConfig.IsAndroid || Input.multiTouchEnabled || !Input.simulateMouseWithTouches)
                    return new MultiTouchSelectStatus();

            return new MouseSelectStatus();
        }

        public struct MouseSelectStatus : ISelectStatus
        {
            private SelectPhase _currentPhase;
            private bool _isOverUI;
            private bool _isOverUIonSelectBegin;
            
            public void UpdateStatus()
            {
                // Down is checked first because GetMouseButton is also true on the press frame.
                if (Input.GetMouseButtonDown(0))
                    _currentPhase = SelectPhase.Begin;
                else if (Input.GetMouseButton(0))
                    _currentPhase = SelectPhase.Selecting;
                else if (Input.GetMouseButtonUp(0))
                    _currentPhase = SelectPhase.End;
                else
                    _currentPhase = SelectPhase.Null;

                if (_currentPhase != SelectPhase.Null)
                {
                    // -1 is the EventSystem pointer id for the left mouse button.
                    _isOverUI = EventSystem.current.IsPointerOverGameObject(-1);
                    if (_currentPhase == SelectPhase.Begin)
                    {
                        // Kept until the next Begin, so the End frame can still tell whether the
                        // press started over UI.
                        _isOverUIonSelectBegin = _isOverUI;
                    }
                }
                else
                {
                    // Only the current flag is reset when idle; the begin flag keeps its value.
                    _isOverUI = false;
                }
            }

            public SelectPhase GetSelectPhase()
            {
                return _currentPhase;
            }

            public Vector3 GetSelectPosition()
            {
                return Input.mousePosition;
            }

            public bool IsSelectOverUI()
            {
                return _isOverUI;
            }

            public bool IsSelectOverUIonSelectBegin()
            {
                return _isOverUIonSelectBegin;
            }

            public bool HoverTestValid()
            {
                return !Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0);
            }
        }

        public struct MultiTouchSelectStatus : ISelectStatus
        {
            /// <summary>
            /// Finger ids from the previous update, compared against the current ones to spot newly
            /// placed fingers.
            /// </summary>
            private int[] curFingerIds;
            /// <summary>
            /// Holds the chosen touch of the latest update; before any touch it is default, with
            /// fingerId 0.
            /// </summary>
            private Touch activeTouch;
            private bool? isOverUI;
            private bool? _isOverUIonSelectBegin;
            
            public void UpdateStatus()
            {
                var touchCount = Input.touchCount;

                if (touchCount == 0)
                {
                    curFingerIds = null;
                    isOverUI = null;
                    _isOverUIonSelectBegin = null;
                    return;
                }

                var lastFingerIds = curFingerIds;
                curFingerIds = new int[touchCount];

                bool findNewFingerId = false;
                bool findActiveTouch = false;
                // Walking from the last index down, the first finger absent last update becomes
                // active and stops the search. Otherwise the finger matching the previous active
                // id stays active, with index 0 as the fallback. Example: ids [3,7] after only 3
                // last update picks 7.
                for (int ii = touchCount - 1; ii >= 0; --ii)
                {
                    var touch = Input.GetTouch(ii);
                    curFingerIds[ii] = touch.fingerId;

                    var isActive = false;
                    if (!findNewFingerId)
                    {
                        findNewFingerId = lastFingerIds.IsNullOrEmpty() || !lastFingerIds.Contains(touch.fingerId);
                        isActive = findNewFingerId;
                        if (!isActive && !findActiveTouch)
                        {
                            findActiveTouch = activeTouch.fingerId == touch.fingerId;
                            isActive = findActiveTouch || ii == 0;
                        }
                    }

                    if (isActive)
                    {
                        activeTouch = touch;
                    }
                }

                // Reads the phase of the touch chosen just above.
                switch (GetSelectPhase())
                {
                    case SelectPhase.End:
                        if (!isOverUI.HasValue)
                        {
                            // isOverUI is left unchanged, so End reports the value recorded during
                            // Begin or Selecting.
                            DebugWrapper.LogError("isOverUI expect value but is null");
                        }
                        
                        break;
                    case SelectPhase.Begin:
                        // Uses the finger id as the pointer id, so the UI test follows the active
                        // finger.
                        isOverUI = EventSystem.current.IsPointerOverGameObject(activeTouch.fingerId);
                        _isOverUIonSelectBegin = isOverUI;
                        break;
                    case SelectPhase.Selecting:
                        isOverUI = EventSystem.current.IsPointerOverGameObject(activeTouch.fingerId);
                        break;
                    case SelectPhase.Null:
                    default:
                        isOverUI = null;
                        break;
                }
            }

            public SelectPhase GetSelectPhase()
            {
                // With no fingers the phase is Null, even though activeTouch still holds an old
                // touch.
                if (curFingerIds.IsNullOrEmpty())
                    return SelectPhase.Null;
                switch (activeTouch.phase)
                {
                    case TouchPhase.Began:
                        return SelectPhase.Begin;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        return SelectPhase.Selecting;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        return SelectPhase.End;
                }

                return SelectPhase.Null;
            }

            public Vector3 GetSelectPosition()
            {
                return activeTouch.position;
            }

            public bool IsSelectOverUI()
            {
                // A missing value, meaning no touch, is reported as false.
                return isOverUI ?? false;
            }

            public bool IsSelectOverUIonSelectBegin()
            {
                return _isOverUIonSelectBegin ?? false;
            }

            public bool HoverTestValid()
            {
                return Input.touchCount > 0;
            }
        }
    }
}
