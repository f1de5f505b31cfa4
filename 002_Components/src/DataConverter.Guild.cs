using clojure.lang;
using Nornerio.ClojureTool;

/// <summary>Readers of a game server's data in the client system (the design's game servers).</summary>
public static partial class DataConverter
{
    public static Keyword GetFieldGameType(object server) => server.Get(Clj.Keyword("game", "type")).CastKeyword();

    public static string GetFieldHost(object server) => server.Get(Clj.Keyword("server", "host")).CastString();

    public static int GetFieldPort(object server) => server.Get(Clj.Keyword("server", "port")).CastInt();
}
