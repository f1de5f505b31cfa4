namespace Common
{
    /// <summary>
    /// Runs tasks written as coroutines of Status: a task yields Running while it waits, and ends with Done or
    /// Terminal.
    /// </summary>
    public class TaskPool
    {
        public enum Status
        {
            Running,
            Done,
            Terminal,
        }
    }
}
