/*
 * Immutable topic wrapping one TaskProgressEvent and an IsExpiredByServer flag. The flag is false
 * when the constructor receives only the event.
 */
using Nornerio.CoreData.Events.Extends.Legacy;

namespace Components.Topic {
  public class TaskProgressUpdateTopic {
    public readonly TaskProgressEvent TaskProgressEvent;
    public readonly bool IsExpiredByServer;

    public TaskProgressUpdateTopic(TaskProgressEvent taskProgressEvent, bool isExpiredByServer = false) {
      this.TaskProgressEvent = taskProgressEvent;
      this.IsExpiredByServer = isExpiredByServer;
    }
  }
}
