/*
 * Empty marker type for authentication failure. LoginFailureTopic derives from it.
 */
namespace Components.Topic {
  public class AuthFailureTopic { }
}
