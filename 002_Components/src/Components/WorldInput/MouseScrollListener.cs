/*
 * Reports mouse wheel scrolls as a direction flag, ignoring small deltas and limiting how often
 * events fire.
 */
using System;
using UnityEngine;

namespace Components.WorldInput
{
    public class MouseScrollListener : MonoBehaviour
    {
        [Tooltip("输入阈值,防止误操作")]
        public float distanceThre = 0.1f;
        [Tooltip("输入间隙,防止抖动")]
        public float inputGap = 0.25f;
        
        /// <summary>
        /// 滚动事件
        /// </summary>
        public Action<bool> OnScroll;
        private float nextValidInputTime;

        private void Update()
        {
            float inputValue = Input.mouseScrollDelta.y;
            // A wheel delta whose magnitude is below distanceThre is ignored.
            if (Mathf.Abs(inputValue) < distanceThre)
            {
                return;
            }

            if (Time.time < nextValidInputTime)
            {
                return;
            }
            // With inputGap 0.25 at most one event fires per quarter second; scrolls in between
            // are dropped, not queued.
            nextValidInputTime = Time.time + inputGap;

            // Passes true for a positive vertical delta.
            OnScroll?.Invoke(inputValue > 0);
            
        }

        [SerializeField]
        private float testShowInputValue;
    }
}
