namespace Common.GameModel
{
    /// <summary>How a table seats its players: the angle (0 bottom, 1 right, 2 top, 3 left) of each view seat.</summary>
    public class SeatModel
    {
        public int[] ViewSeatAngles;
    }
}
