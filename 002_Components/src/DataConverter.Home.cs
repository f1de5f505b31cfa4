using clojure.lang;
using Nornerio.ClojureTool;

/// <summary>
/// The readers of a game field, as the server's field list gives it ({:field/id .. :field/game-type ..}).
/// </summary>
public static partial class DataConverter
{
  public static string GetFieldId(this object field) => field.Get(Clj.Keyword("field", "id")).CastString();

  /// <summary>The name the entrance list shows for the field.</summary>
  public static string GetFieldEntranceName(object field) => field.Get(Clj.Keyword("field", "entrance-name")).CastString();

  public static long GetFieldBetCount(object field) => field.Get(Clj.Keyword("field", "bet-count")).CastLong();

  /// <summary>Whether the field can be queued for together with others (the global queue).</summary>
  public static bool CanFieldGlobalQueue(this object field) => field.Get(Clj.Keyword("field", "global-queue?")).CastBool();

  /// <summary>The wuxing a player needs to play at the field; 0 when it asks none.</summary>
  public static double GetFieldMinWuxing(this object field) =>
    field.Get(Clj.Keyword("field", "min-wuxing")) is object min ? RT.doubleCast(min) : 0d;

  /// <summary>Whether wuxing is below the minimum.</summary>
  public static bool IsHitMin(this double min, long wuxing) => wuxing < min;

}
