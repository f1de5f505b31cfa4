/*
 * Topic holding an array of TaskProgressEvent. The field is readonly, but the array's elements can
 * still be changed.
 */
using Nornerio.CoreData.Events.Extends.Legacy;

namespace Components.Topic {
  public class TaskProgressesSyncedTopic {
    public readonly TaskProgressEvent[] TaskProgressEvents;

    public TaskProgressesSyncedTopic(TaskProgressEvent[] taskProgressEvents) {
      TaskProgressEvents = taskProgressEvents;
    }
  }
}
