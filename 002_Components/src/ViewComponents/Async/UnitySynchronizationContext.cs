using System;
using UniRx;

namespace ViewComponents.Async {
    public static class UnitySynchronizationContext {
        /// <summary>
        /// Runs the action on Unity's main thread, at the next frame, from whatever thread calls.
        /// </summary>
        public static void RunOnUnityScheduler(Action action) => Scheduler.MainThread.Schedule(action, (_, run) => { run(); return Disposable.Empty; });
    }
}
