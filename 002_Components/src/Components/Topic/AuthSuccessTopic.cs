/*
 * Holds the old and new usernames after authentication and derives its login flags by comparing
 * the two.
 */
using Nornerio.CoreData.Pattern.Extends;

namespace Components.Topic {
  public class AuthSuccessTopic {
    // 可能为空
    public readonly string OldUsername;
    public readonly string NewUsername;

    public AuthSuccessTopic(string oldUsername, string newUsername) {
      OldUsername = oldUsername;
      NewUsername = newUsername;
    }

    public override string ToString() => "AuthSuccessTopic-" + OldUsername + "-" + NewUsername;

    /// <summary>
    /// Example: old "a" and new "b" give user-first true, app-first false and changed true. An old
    /// name of null gives app-first true and changed false.
    /// </summary>
    public bool IsUserFirstLogin => OldUsername != NewUsername;
    public bool IsAppFirstLogin => string.IsNullOrEmpty(OldUsername);
    public bool IsUserChanged => !IsAppFirstLogin && IsUserFirstLogin;
  }
}
