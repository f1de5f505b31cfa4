namespace GameBase
{
    /// <summary>A queue messages are pushed into.</summary>
    public interface IWritableEventQueue
    {
        bool PushMsg(object msg);
    }

    /// <summary>A queue whose messages go to the registered objects' handlers.</summary>
    public interface IReadableEventQueue
    {
        void Register(object receiver);
        void Unregister(object receiver);
    }
}
