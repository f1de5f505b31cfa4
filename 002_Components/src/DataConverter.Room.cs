using Nornerio.ClojureTool;

public static partial class DataConverter
{
  /// <summary>A field's name (:field/name); null for no field.</summary>
  public static string GetFieldName(object field) => field.Get(Clj.Keyword("field", "name")).CastString();

  /// <summary>Whether the field queues again by itself when its room opens (:field/auto-queue?).</summary>
  public static bool GetFieldIsAutoQueue(object field) => field.Get(Clj.Keyword("field", "auto-queue?")).CastBool(false);
}
