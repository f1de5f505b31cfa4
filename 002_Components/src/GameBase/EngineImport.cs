using System;
using System.Collections;
using UnityEngine;

namespace GameBase
{
    public static class EngineImport
    {
        /// <summary>
        /// One coroutine at a time on its owner: Start stops the running one and starts the given one, Stop stops
        /// it.
        /// </summary>
        public class PureCoroutine
        {
            readonly MonoBehaviour m_owner;
            Coroutine m_running;

            public readonly Action<IEnumerator> Start;
            public readonly Action Stop;

            public PureCoroutine(MonoBehaviour owner)
            {
                m_owner = owner;
                Stop = () =>
                {
                    if (m_running != null)
                        m_owner.StopCoroutine(m_running);
                    m_running = null;
                };
                Start = routine =>
                {
                    Stop();
                    m_running = m_owner.StartCoroutine(routine);
                };
            }
        }
    }
}
