namespace Nornerio.UI.Unity {
    /// <summary>
    /// Applies the data of one UI type (SupportType, the data's :type) to its view. PostSync runs after the
    /// view's children are synced.
    /// </summary>
    public abstract class AUISyncer<TView> : IUISyncer where TView : APrefabView {
        public abstract string SupportType { get; }

        public abstract void Sync(object data, TView ui);

        protected virtual void PostSync(object data, TView ui) { }

        void IUISyncer.Sync(object data, APrefabView ui) => Sync(data, (TView)ui);

        void IUISyncer.PostSync(object data, APrefabView ui) => PostSync(data, (TView)ui);
    }
}
