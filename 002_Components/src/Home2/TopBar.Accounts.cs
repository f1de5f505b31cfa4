using System.Threading.Tasks;
using UnityEngine;

namespace Home2
{
    /// <summary>
    /// The top bar of Home. Partial: here the customer service it leads to.
    /// </summary>
    public static partial class TopBar
    {
        private const string CustomerServiceUrl = "https://service.platform-host.example/customer-service";

        /// <summary>Opens the customer service page.</summary>
        public static Task OnCustomerService()
        {
            Application.OpenURL(CustomerServiceUrl);
            return Task.CompletedTask;
        }
    }
}
