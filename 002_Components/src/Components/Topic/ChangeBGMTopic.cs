/*
 * Topic that carries one UserAudioRightItemSeed in a mutable public field.
 */
using Nornerio.CoreData.StoredItem.Extends;

namespace Components.Topic {

  public class ChangeBGMTopic {
    public UserAudioRightItemSeed ItemSeed;
  }
}
