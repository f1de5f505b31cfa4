// Stand-in for the addresses BestHTTP would resolve: the code's host names stay as they are, and the settings
// file settings.json beside the program ({"user": "player1", "hosts": {"game.example": "http://127.0.0.1:5180"}})
// maps each host to a local base URL. A request for a host the file does not map is refused, never sent.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text.Json;

namespace BestHTTP
{
    public static class Settings
    {
        /// <summary>The user the sign-in stand-in signs in as.</summary>
        public static string User = "player1";

        /// <summary>The phone number of the device, which its sign-in SDK stand-in gives.</summary>
        public static string Phone = "13800000000";

        /// <summary>Host name -> local base URL; tests set entries in-process.</summary>
        public static readonly ConcurrentDictionary<string, string> Hosts = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        static Settings()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "settings.json");
            if (!File.Exists(path)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            if (doc.RootElement.TryGetProperty("user", out var user)) User = user.GetString();
            if (doc.RootElement.TryGetProperty("phone", out var phone)) Phone = phone.GetString();
            if (doc.RootElement.TryGetProperty("hosts", out var hosts))
                foreach (var host in hosts.EnumerateObject()) Hosts[host.Name] = host.Value.GetString();
        }

        /// <summary>The local address of uri: its host's base URL with uri's path and query.</summary>
        public static Uri Resolve(Uri uri)
        {
            if (!Hosts.TryGetValue(uri.Host, out var local))
                throw new InvalidOperationException($"settings.json maps no local address for host {uri.Host}");
            var b = new UriBuilder(local);
            b.Path = b.Path.TrimEnd('/') + uri.AbsolutePath;
            b.Query = uri.Query.TrimStart('?');
            return b.Uri;
        }
    }
}
