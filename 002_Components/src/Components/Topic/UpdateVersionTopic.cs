/*
 * Topic with an UpdateController status and a download size, both of them mutable.
 */
using Components.Update;

namespace Components.Topic {
  public class UpdateVersionTopic {
    public UpdateController.StatusType status;
    public long downloadSize;
  }
}
