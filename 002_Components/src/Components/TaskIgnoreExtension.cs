using System.Threading.Tasks;

namespace Components
{
    public static class TaskIgnoreExtension
    {
        /// <summary>Lets the task run on without waiting for it; its failure is logged under the caller's name.</summary>
        public static void Ignore(this Task task, string caller) =>
            task.ContinueWith(t => DebugWrapper.LogExceptionWithExtraMessage(t.Exception, caller), TaskContinuationOptions.OnlyOnFaulted);
    }
}
