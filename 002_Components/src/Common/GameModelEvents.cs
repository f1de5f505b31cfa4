namespace Common
{
    /// <summary>The events of a legacy game's course that its model controllers follow.</summary>
    public static class GameModelEvents
    {
        /// <summary>The user is in the hall (signed in to the server).</summary>
        public class EnterHall
        {
        }

        public class ExitHall
        {
        }

        /// <summary>The user entered a room; back from the balance screen, the room's views are kept.</summary>
        public class EnterRoom
        {
            public string RoomName;
            public bool IsBackFromBalance;
        }

        /// <summary>A game ended and its balance is shown.</summary>
        public class EnterBalance
        {
        }
    }
}
