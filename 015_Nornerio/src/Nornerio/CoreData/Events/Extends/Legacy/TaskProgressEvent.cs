using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Events.Extends.Legacy
{
    /// <summary>The progress of one of the user's tasks, as the event server tells it.</summary>
    public class TaskProgressEvent
    {
        /// <summary>The event app the task belongs to.</summary>
        [CommField("event/app-name")] public string eventAppName;
        /// <summary>The prop the task is kept in; one progress per prop.</summary>
        [CommField("task/prop-id")] public string taskPropId;
        [CommField("task/finished")] public long taskFinished;
        [CommField("task/target")] public long taskTarget;
        [CommField("task/progress-name")] public string taskProgressName;
        [CommField("task/addition")] public TaskAddition taskAddition;
    }

    public class TaskAddition
    {
        [CommField("task/title")] public string title;
    }
}
