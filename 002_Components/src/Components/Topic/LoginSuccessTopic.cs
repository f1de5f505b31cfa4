/*
 * AuthSuccessTopic subtype that keeps the base's username flags and changes only the ToString
 * prefix.
 */
namespace Components.Topic {
  public class LoginSuccessTopic : AuthSuccessTopic {
    public LoginSuccessTopic(string oldUsername, string newUsername) : base(oldUsername, newUsername) {
    }

    public override string ToString() => "LoginSuccessTopic-" + OldUsername + "-" + NewUsername;
  }
}
