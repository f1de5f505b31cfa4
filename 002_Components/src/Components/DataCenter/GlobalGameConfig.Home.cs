namespace Components.DataCenter
{
    public partial class GlobalGameConfig
    {
        /// <summary>The settings' entries this delivery has: the address book, and the customer service in the privacy policy.</summary>
        public partial class DeliveryConfig
        {
            public bool HideAddressEntrance;
            public bool ShowCustomerService = true;
        }
    }
}
