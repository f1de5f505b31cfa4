using Common.GameModel;

namespace Common
{
    /// <summary>
    /// The seats' countdowns: the unscaled time each view seat's turn expires at (0 for none). With
    /// clearWhenNotActiveSeat off the seats keep their timers, and remainTimeWhenNotActiveSeat seconds are
    /// shown for the turn.
    /// </summary>
    public class CountdownModel
    {
        public float[] expireTimeList;
        public SeatModel SeatModel;
        public bool clearWhenNotActiveSeat = true;
        public float remainTimeWhenNotActiveSeat;
    }
}
