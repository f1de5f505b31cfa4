using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

namespace ViewComponents.Async {
    public static class YieldInstructionAwaiter {
        /// <summary>
        /// Awaiting a WaitForSeconds resumes after that much frame time: a coroutine of the app's runner object
        /// waits it out.
        /// </summary>
        public static TaskAwaiter GetAwaiter(this WaitForSeconds wait) {
            var done = new TaskCompletionSource<bool>();
            Runner.Instance.StartCoroutine(Wait(wait, done));
            return ((Task) done.Task).GetAwaiter();
        }

        static IEnumerator Wait(YieldInstruction wait, TaskCompletionSource<bool> done) {
            yield return wait;
            done.SetResult(true);
        }

        /// <summary>The object the awaited waits run on; it lives across scenes.</summary>
        sealed class Runner : MonoBehaviour {
            static Runner instance;

            public static Runner Instance {
                get {
                    if (instance == null) {
                        instance = new GameObject(nameof(YieldInstructionAwaiter)).AddComponent<Runner>();
                        DontDestroyOnLoad(instance.gameObject);
                    }
                    return instance;
                }
            }
        }
    }
}
