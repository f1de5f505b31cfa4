using System;
using System.Collections.Generic;
using Nornerio.CoreData.Extend;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;

namespace Components.Extend
{
    /// <summary>Where an action of the user took place: the user, the scene, and when (epoch ms).</summary>
    public class BasicContext : IEdnData
    {
        public string Username;
        public SceneType Scene;
        public long Time;

        public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues()
        {
            yield return new Tuple<Edn, Edn>(Edn.Kw("user", "name"), Username.ToEString());
            yield return new Tuple<Edn, Edn>(Edn.Kw("action", "scene"), Scene.ToString().ToEString());
            yield return new Tuple<Edn, Edn>(Edn.Kw("action", "time"), Edn.NewEInteger(Time));
        }
    }

    /// <summary>Texts for the analytics, whose names take ASCII only.</summary>
    public static class GAStringExtension
    {
        /// <summary>The text with each non-ASCII character as \uXXXX.</summary>
        public static string ToGAUnicodeString(this string text)
        {
            if (text == null) return null;
            var sb = new System.Text.StringBuilder();
            foreach (var c in text)
                if (c < 128) sb.Append(c);
                else sb.Append("\\u").Append(((int)c).ToString("x4"));
            return sb.ToString();
        }
    }
}
