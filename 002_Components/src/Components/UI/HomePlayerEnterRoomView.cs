using System.Threading.Tasks;

namespace Components.UI
{
    /// <summary>The home's player, shown while the player is not in a room.</summary>
    public class HomePlayerEnterRoomView : ModelingView<HomePlayerEnterRoomView.Model>
    {
        public class Model
        {
            public bool enteredRoom;

            /// <summary>The player went into a room.</summary>
            public static readonly Model EnteredRoom = new Model { enteredRoom = true };
        }

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(!model.enteredRoom);
            return Task.CompletedTask;
        }
    }
}
