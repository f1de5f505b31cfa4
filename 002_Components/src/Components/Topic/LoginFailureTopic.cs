/*
 * Empty subtype of AuthFailureTopic that adds no data of its own.
 */
namespace Components.Topic {
  public class LoginFailureTopic : AuthFailureTopic { }
}
