namespace Nornerio.UI.Unity {
    /// <summary>
    /// Remembers the last session object given for each view and session type, so an update whose session is
    /// the one already applied can be skipped. Unsafe: the views are kept until ClearDestroyedView.
    /// </summary>
    public interface IUnsafeUnityViewSessionHub {
        /// <summary>False when session is the one already stored for the view and type; otherwise stores it.</summary>
        bool WithNewSession(UnityEngine.Object unityView, string sessionType, object session);

        /// <summary>Forgets the destroyed views.</summary>
        void ClearDestroyedView();
    }
}
