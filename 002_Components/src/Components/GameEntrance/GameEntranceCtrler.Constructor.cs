namespace Components.GameEntrance {
/// <summary>
/// The game entrance's part of the GlobalDefault controller: it follows the client system's entrance design
/// (Subscribe) and pushes the entrance list and the start / queue button to their views.
/// </summary>
public partial class GameEntranceCtrler : SubCtrler {
    public GameEntranceCtrler() {
        _model = new GameEntranceListViewModel();
    }
}
}
