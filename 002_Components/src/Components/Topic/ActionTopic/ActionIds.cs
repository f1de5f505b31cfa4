namespace Components.Topic.ActionTopic {
  /// <summary>The clicks the app records (ActionClickTopic), each sent as the keyword of its name.</summary>
  public enum ClickId {
    ClickMoreGame,
    ClickSetting,
    ClickSettingBindPhone,
    ClickWuxingPropStore,
    ClickGemPropStore,
    ClickQuickNextGame,
    ClickGameRecordEntry,
    ClickGameRecordShare,
    ClickGameRecordLike,
    ClickGameRecordPlay,
  }

  /// <summary>The long presses the app records (ActionLongPressTopic); the parts that record one add it.</summary>
  public enum LongPressId {
  }
}
