namespace Common.GameModel
{
    /// <summary>Where the room's info text shows.</summary>
    public enum RoomInfoPosition
    {
        TABLE,
        TOP,
    }

    /// <summary>The room's info text (the field and its bet).</summary>
    public class RoomInfoViewModel
    {
        public readonly string text;
        public readonly RoomInfoPosition position;

        public RoomInfoViewModel(string text, RoomInfoPosition position)
        {
            this.text = text;
            this.position = position;
        }
    }
}
