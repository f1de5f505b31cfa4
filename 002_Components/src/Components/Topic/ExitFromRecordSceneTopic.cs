/*
 * Topic with one mutable flag, ReopenManageView, which is false when left unset.
 */
namespace Components.Topic {
  public class ExitFromRecordSceneTopic {
    public bool ReopenManageView;
  }
}
