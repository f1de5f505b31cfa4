/*
 * Remembers the last session object per view and session type, so callers can skip work when the
 * same session arrives again. WithNewSession returns false only when the stored session is the
 * same reference. A null session is never stored and always returns true. ClearDestroyedView drops
 * entries whose view Unity reports as destroyed, copying the keys first so removing them does not
 * disturb the iteration.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public static class UnityViewSessionHub {
        public static IUnsafeUnityViewSessionHub CreateDefault() {
            return new SessionHub();
        }

        private class SessionHub : IUnsafeUnityViewSessionHub {
            private readonly Dictionary<(Object unityView, string sessionType), object> _sessions = new();

            public bool WithNewSession(Object unityView, string sessionType, object session) {
                if (session == null) {
                    return true;
                }

                var key = (unityView, sessionType);
                if (_sessions.TryGetValue(key, out var existingSession) && existingSession == session) {
                    return false;
                }

                _sessions[key] = session;
                return true;
            }

            public void ClearDestroyedView() {
                foreach (var key in _sessions.Keys.Where(key => key.unityView == null).ToArray()) {
                    _sessions.Remove(key);
                }
            }
        }
    }
}
