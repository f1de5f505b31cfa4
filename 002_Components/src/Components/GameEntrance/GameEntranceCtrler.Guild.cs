using Nornerio.ClojureTool;

namespace Components.GameEntrance {
/// <summary>
/// The game servers of the client system's design, which the guild hall and the dev tools read. The line is the one
/// of GameEntranceCtrler.cs, which is not in the build yet; when it is, this file goes.
/// </summary>
public partial class GameEntranceCtrler {
    public static object GameServers => App.CljSystem.Context.Get(Clj.Keyword("design", "safe-game-server"));
}
}
