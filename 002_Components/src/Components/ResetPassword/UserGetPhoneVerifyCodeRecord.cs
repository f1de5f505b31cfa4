/*
 * Plain data pairing a float seconds value with a long millisecond cooldown.
 */
namespace Components.ResetPassword
{
    public class UserGetPhoneVerifyCodeRecord
    {
        public float receiveInSecond = 0f;
        public long cooldownInMS = 0;
    }
}
