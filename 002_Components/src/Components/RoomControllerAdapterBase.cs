using GameBase;
using Nornerio.Bamboo.PubSub;

namespace Components
{
    /// <summary>
    /// The controller of a room whose game server runs the queue itself (the old-style rooms, over GameBase's room
    /// comm): the room's data, the players' seats; the client system's :effect/game-server-action asks it to queue
    /// at, or leave the queue of, that server.
    /// </summary>
    public abstract partial class RoomControllerAdapterBase : QueuedModelingViewController
    {
        public RoomCommDataBase roomData = new RoomCommDataBase();

        protected RoomControllerAdapterBase(IPub pub) : base(pub)
        {
        }

        /// <summary>Starts (true) or stops (false) queueing at the room's server.</summary>
        public abstract void ReqQueueToCurrentServer(bool isQueue);
    }
}
