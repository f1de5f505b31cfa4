namespace Nornerio.UI.Unity {
    /// <summary>
    /// A syncer as the UI syncer registry runs it: Sync, then the children's syncs, then PostSync.
    /// </summary>
    public interface IUISyncer {
        string SupportType { get; }
        void Sync(object data, APrefabView ui);
        void PostSync(object data, APrefabView ui);
    }
}
