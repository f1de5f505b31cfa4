/*
 * Lists three phases of a server-event connection: connecting, connected and reconnecting.
 */
namespace Components.ServerEvent {
    public enum SseConnectionState {
        Connecting,
        Connected,
        Reconnecting
    }
}
