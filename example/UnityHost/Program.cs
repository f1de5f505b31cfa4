// Plays Unity's part: gives the build its scenes (Scenes), creates the program's start object as the first scene
// would, runs frames and reads commands from standard input to look at and drive what is on screen.
using System;
using System.Linq;
using System.Reflection;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UnityHost
{
    public static class Program
    {
        const string Help = "commands: frames N | show [path] | click path | type path text | quit";

        public static int Main(string[] args)
        {
            Scenes.Define();
            var start = new GameObject("AppController");
            start.AddComponent<AppController>();
            StandInPlayer.RunFrame();
            Console.WriteLine("started; " + Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (parts[0])
                    {
                        case "quit": return 0;
                        case "frames":
                            var n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
                            for (var i = 0; i < n; i++) StandInPlayer.RunFrame();
                            Console.WriteLine($"ran {n} frames");
                            break;
                        case "show": Show(parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : null); break;
                        case "click": Click(Require(parts, 2) == null ? null : line.Substring(line.IndexOf(' ') + 1).Trim()); break;
                        case "type": Type(Require(parts, 2), parts.Length > 2 ? parts[2] : ""); break;
                        default: Console.WriteLine(Help); break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        static string Require(string[] parts, int count) =>
            parts.Length >= count ? parts[1] : throw new ArgumentException("missing path; " + Help);

        static Transform Resolve(string path) =>
            GameObject.Find("/" + path.Trim('/'))?.transform ?? throw new ArgumentException("no active object at " + path);

        static void Show(string path)
        {
            var tops = path == null
                ? StandInPlayer.Roots.Where(r => r.activeInHierarchy).Select(r => r.transform).ToList()
                : new[] { Resolve(path) }.ToList();
            foreach (var t in tops) Print(t, 0);
        }

        static void Print(Transform t, int depth)
        {
            var texts = t.gameObject.GetComponents<Component>().Select(TextOf).Where(s => s != null);
            var kinds = t.gameObject.GetComponents<Component>().Where(c => c is Button || c is InputField || c is TMP_InputField).Select(c => c.GetType().Name);
            var extra = string.Concat(kinds.Select(k => $" [{k}]")) + string.Concat(texts.Select(s => $" \"{s}\""));
            Console.WriteLine(new string(' ', depth * 2) + t.name + extra);
            for (var i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i), depth + 1);
        }

        /// <summary>The text a component shows: any component with a public string property named text (UI and TMP
        /// texts, input fields).</summary>
        static string TextOf(Component c)
        {
            var p = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
            return p != null && p.PropertyType == typeof(string) ? (string)p.GetValue(c) : null;
        }

        static void Click(string path)
        {
            var button = Resolve(path).GetComponent<Button>() ?? throw new ArgumentException("no button at " + path);
            if (!button.IsInteractable()) throw new ArgumentException("button not interactable: " + path);
            button.onClick.Invoke();
            StandInPlayer.RunFrame();
            Console.WriteLine("clicked " + path);
        }

        static void Type(string path, string text)
        {
            var target = Resolve(path);
            if (target.GetComponent<TMP_InputField>() is TMP_InputField tmp)
            {
                tmp.text = text;
                tmp.onEndEdit.Invoke(text);
            }
            else
            {
                var input = target.GetComponent<InputField>() ?? throw new ArgumentException("no input field at " + path);
                input.text = text;
                input.onEndEdit.Invoke(text);
            }
            StandInPlayer.RunFrame();
            Console.WriteLine("typed into " + path);
        }
    }
}
