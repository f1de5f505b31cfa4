using Common.GameModel;

namespace Common
{
    /// <summary>The table's seats as the room shows them.</summary>
    public static class TableUtils
    {
        /// <summary>The app's table: four seats, the player's own at the bottom, the others counterclockwise.</summary>
        public static readonly SeatModel AppSeatModel = new SeatModel { ViewSeatAngles = new[] { 0, 1, 2, 3 } };

        /// <summary>The angle of the table a view seat sits at; -1 for a seat the table lacks.</summary>
        public static int ViewSeatToAngleIdx(SeatModel seatModel, int viewSeat) =>
            viewSeat >= 0 && viewSeat < seatModel.ViewSeatAngles.Length ? seatModel.ViewSeatAngles[viewSeat] : -1;
    }
}
