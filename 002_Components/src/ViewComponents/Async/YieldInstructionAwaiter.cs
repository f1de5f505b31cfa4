using System;
using System.Runtime.CompilerServices;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace ViewComponents.Async {
    public static class YieldInstructionAwaiter {
        /// <summary>Awaits the seconds of the frames' time (Time.time) on the main thread.</summary>
        public static TaskAwaiter GetAwaiter(this WaitForSeconds wait) {
            var done = new TaskCompletionSource<bool>();
            UniRx.Scheduler.MainThread.Schedule(TimeSpan.FromSeconds(wait.seconds), () => done.TrySetResult(true));
            return ((Task)done.Task).GetAwaiter();
        }
    }
}
