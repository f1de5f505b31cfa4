/*
 * Four topic types with no fields; each one signals only through its type.
 */
namespace Components.Topic {
  public class EndLocalGameTopic {
  }

  public class EndServerGameTopic {
  }

  public class StartLocalGameTopic {
  }

  public class StartServerGameTopic {
  }
}
