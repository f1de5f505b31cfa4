namespace Components.Pay
{
    /// <summary>The steps of a payment the app records (ActionPayTopic); the payment part adds them.</summary>
    public enum PayActionId
    {
    }
}
