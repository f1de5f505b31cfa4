namespace Components
{
    /// <summary>
    /// The helpers of input fields that the reset password views import statically; they use none of them.
    /// </summary>
    public static class UserInputFieldAdjustmentHelper
    {
    }
}
