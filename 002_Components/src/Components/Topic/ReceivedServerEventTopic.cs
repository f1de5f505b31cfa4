/*
 * Immutable topic pairing the raw server event data with a GetQueueTasks delegate from
 * ServerEventController, so subscribers receive both the event and that callback.
 */
using Nornerio.CoreData.Events;
using Components.ServerEvent;

namespace Components.Topic {
  public class ReceivedServerEventTopic {
    public readonly ServerEventData RawServerEventData;
    public readonly ServerEventController.GetQueueTasks GetQueueTasks;

    public ReceivedServerEventTopic(ServerEventData rawServerEventData, ServerEventController.GetQueueTasks getQueueTasks) {
      this.RawServerEventData = rawServerEventData;
      this.GetQueueTasks = getQueueTasks;
    }
  }
}
