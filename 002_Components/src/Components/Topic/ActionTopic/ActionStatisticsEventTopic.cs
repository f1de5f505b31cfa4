namespace Components.Topic.ActionTopic {
  /// <summary>
  /// A statistics event to count: "source,ExceptionType,message" of a failure the app reports.
  /// </summary>
  public class ActionStatisticsEventTopic {
    public readonly string Content;

    public ActionStatisticsEventTopic(string content) {
      Content = content;
    }
  }
}
