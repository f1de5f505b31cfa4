namespace Components.TopicApp.BetLevelApp {
  /// <summary>The stake levels of the rooms' fields, from the lowest up; Undefined outside a room's field.</summary>
  public enum BetLevel {
    Undefined,
    新手区,
    高手入门,
    初级高手,
    中级高手,
    超级高手,
  }
}
