/*
 * Topic carrying a two-factor authentication outcome, a success flag and a user name, as mutable
 * fields.
 */
using Components.Extend;
using Nornerio.CoreData.Extend;
using Nornerio.CoreData.Pattern.Extends;
using Components.Analytics;
using Components.Kit;
using Components.Store;
using GameAnalyticsSDK;
using DeviceCheckResult = Components.Session.DeviceCheckResult;

namespace Components.Topic {
  public class TwoFactorAuthTopic {
    public bool IsSuccess;
    public string UserName;
  }
}
