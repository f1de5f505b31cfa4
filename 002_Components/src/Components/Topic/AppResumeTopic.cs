namespace Components.Topic {
  /// <summary>
  /// unity application pause -> resume
  /// </summary>
  public class AppResumeTopic {
    public readonly bool IsResume;

    public AppResumeTopic(bool isResume) {
      this.IsResume = isResume;
    }
  }
}
