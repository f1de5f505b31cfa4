using GameBase;
using Nornerio.Bamboo.PubSub;

namespace Components
{
    /// <summary>The controller of a room of the old-style rooms (over GameBase's room comm): the room's data, the players' seats.</summary>
    public abstract partial class RoomControllerAdapterBase : QueuedModelingViewController
    {
        public RoomCommDataBase roomData = new RoomCommDataBase();

        protected RoomControllerAdapterBase(IPub pub) : base(pub)
        {
        }
    }
}
