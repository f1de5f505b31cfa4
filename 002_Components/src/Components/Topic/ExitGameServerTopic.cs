/*
 * Immutable topic holding one flag, NeedReconnectGameServer, that is fixed at construction.
 */
namespace Components.Topic {
  public class ExitGameServerTopic {
    public readonly bool NeedReconnectGameServer;

    public ExitGameServerTopic(bool needReconnectGameServer) {
      this.NeedReconnectGameServer = needReconnectGameServer;
    }
  }
}
