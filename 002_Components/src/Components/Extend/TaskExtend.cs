using System.Threading.Tasks;

namespace Components.Extend
{
    /// <summary>Work started and not waited for.</summary>
    public static class TaskExtend
    {
        /// <summary>Lets the task run on; its failure is logged under the tag.</summary>
        public static void Ignore(this Task task, string tag) =>
            task.ContinueWith(t => DebugWrapper.LogExceptionWithExtraMessage(t.Exception, tag), TaskContinuationOptions.OnlyOnFaulted);
    }
}
