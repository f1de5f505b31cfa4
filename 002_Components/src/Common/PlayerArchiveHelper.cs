using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// The values the app keeps for each user across sessions (the settings' choices), in a file per user under
    /// the persistent data path, one "key=value" line each.
    /// </summary>
    public class PlayerArchiveHelper
    {
        private static PlayerArchiveHelper _instance;

        private readonly Dictionary<string, Dictionary<string, string>> _archives = new Dictionary<string, Dictionary<string, string>>();
        private readonly HashSet<string> _unsaved = new HashSet<string>();

        public static PlayerArchiveHelper instance() => _instance ??= new PlayerArchiveHelper();

        private PlayerArchiveHelper()
        {
            Application.quitting += SaveAll;
        }

        private static string PathOf(string user) => Path.Combine(Application.persistentDataPath, "archive", (user ?? "") + ".txt");

        private Dictionary<string, string> Archive(string user)
        {
            user ??= "";
            if (_archives.TryGetValue(user, out var archive)) return archive;
            archive = new Dictionary<string, string>();
            var path = PathOf(user);
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    archive[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            return _archives[user] = archive;
        }

        /// <summary>The user's value of the key, or def when it has none (or one of another type).</summary>
        public T GetGlobalValue<T>(string user, string key, T def)
        {
            if (!Archive(user).TryGetValue(key, out var text)) return def;
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return def;
            }
        }

        /// <summary>Keeps the user's value of the key; saveNow writes the archive at once, else it is written when
        /// the app quits.</summary>
        public void SetGlobalValue<T>(string user, string key, T value, bool saveNow)
        {
            Archive(user)[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            _unsaved.Add(user ?? "");
            if (saveNow) Save(user ?? "");
        }

        private void Save(string user)
        {
            var path = PathOf(user);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, Archive(user).Select(kv => kv.Key + "=" + kv.Value));
            _unsaved.Remove(user);
        }

        private void SaveAll()
        {
            foreach (var user in _unsaved.ToList()) Save(user);
        }
    }
}
