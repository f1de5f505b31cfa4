using UnityEngine;

namespace Nornerio.UI.Unity {
    /// <summary>
    /// A view that shows resources loaded at run time. Only the latest load applies, so a slow load never
    /// overwrites a newer one; what the view must release (resources made for it alone) is destroyed when the
    /// next load applies and when the view is destroyed.
    /// </summary>
    public class RuntimeResourceView : APrefabView {
        private int _loads;
        private object _owned;

        /// <summary>Starts a load; the number given tells IsLatestLoad which load it is.</summary>
        internal int BeginLoad() => ++_loads;

        internal bool IsLatestLoad(int load) => load == _loads && this;

        /// <summary>Releases what the view owned and takes owned (may be null) instead.</summary>
        internal void Own(object owned) {
            Release();
            _owned = owned;
        }

        private void Release() {
            if (_owned is Object o) {
                Destroy(o);
            }

            _owned = null;
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            Release();
        }
    }
}
