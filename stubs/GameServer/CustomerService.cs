// Stand-in for the customer service's chat guide (the host pay.example, which settings.json maps to this server's /qa
// path): asked as a signed-in user, it answers the page of that user's chat with the service as {"url": ..}, on the
// platform the query names.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Web;

namespace GameServer
{
    public static class CustomerService
    {
        public const string ChatPage = "https://service.platform-host.example/customer-service";

        public static (int, string) ChatUrl(string user, Uri url)
        {
            var platform = HttpUtility.ParseQueryString(url.Query)["platform"] ?? "mobile";
            return (200, JsonSerializer.Serialize(new Dictionary<string, string>
            {
                ["url"] = $"{ChatPage}?user={Uri.EscapeDataString(user)}&platform={Uri.EscapeDataString(platform)}",
            }));
        }
    }
}
