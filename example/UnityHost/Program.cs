// Plays Unity's part: gives the build its scenes (Scenes), creates the program's start object as the first scene
// would, runs frames and reads commands from standard input to look at and drive what is on screen.
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Printed at start, for any unknown command, and inside the message of a missing-path
        /// error.
        /// </summary>
        const string Help = "commands: frames N | show [path] | click path | type path text | slide path value | tap x y | drag x1 y1 x2 y2 | key name | hover path | leave path | quit";

        /// <summary>
        /// Scenes.Define runs before the start object exists, and one frame runs before the prompt.
        /// The loop ends on quit or at end of input, and both return 0. Any exception from a
        /// command is printed, and the loop goes on to the next line.
        /// </summary>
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
                // Splits into at most two parts, the command and everything after it, so a path or
                // text with spaces stays whole. For example, "type Menu/Name box hello world"
                // gives "type" and "Menu/Name box hello world".
                var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (parts[0])
                    {
                        case "quit": return 0;
                        case "frames":
                            // Without N one frame runs. A non-number throws and is reported. An N
                            // of zero or below runs no frame but still prints.
                            var n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
                            for (var i = 0; i < n; i++) StandInPlayer.RunFrame();
                            Console.WriteLine($"ran {n} frames");
                            break;
                        case "show": Show(parts.Length > 1 ? parts[1] : null); break;
                        case "click": Click(Require(parts, 2)); break;
                        case "type":
                            var (path, text) = PathAndText(Require(parts, 2));
                            Type(path, text);
                            break;
                        case "slide":
                            var (slider, value) = PathAndText(Require(parts, 2));
                            Slide(slider, float.Parse(value));
                            break;
                        // tap and drag parse the whole line again rather than parts, and need
                        // exactly 2 or 4 numbers.
                        case "tap": Drag(Numbers(line, 2)); break;
                        case "drag": Drag(Numbers(line, 4)); break;
                        case "key":
                            // Key names match KeyCode ignoring case, so "space" works. An unknown
                            // name throws and is reported.
                            Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Require(parts, 2), true));
                            StandInPlayer.RunFrame();
                            Console.WriteLine("pressed " + parts[1]);
                            break;
                        case "hover": Point(Require(parts, 2), true); break;
                        case "leave": Point(Require(parts, 2), false); break;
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

        /// <summary>
        /// count is the number of parts needed, the command word included. With 2 the result is the
        /// whole rest of the line, never split further.
        /// </summary>
        static string Require(string[] parts, int count) =>
            parts.Length >= count ? parts[1] : throw new ArgumentException("missing path; " + Help);

        /// <summary>The longest leading words that name an active object, and the rest (names may hold spaces).</summary>
        static (string path, string text) PathAndText(string rest)
        {
            var words = rest.Split(' ');
            // Tries the longest run of words first, so a name with spaces wins over a shorter name
            // that also exists. For "Panel/Name box hi there", the runs of 4 and 3 words name
            // nothing, but "Panel/Name box" does, which leaves the text "hi there".
            for (var n = words.Length; n > 0; n--)
            {
                var path = string.Join(" ", words.Take(n));
                if (Find(path) != null) return (path, string.Join(" ", words.Skip(n)));
            }
            // When no run names an object, the first word becomes the path, and the caller's
            // Resolve then throws on it.
            return (words[0], string.Join(" ", words.Skip(1)));
        }

        static Transform Resolve(string path) => Find(path) ?? throw new ArgumentException("no active object at " + path);

        /// <summary>The active object at the path; a name "name#n" is the n-th shown object of that name among its
        /// siblings (from 1), a plain name the first of that name that leads on.</summary>
        static Transform Find(string path) =>
            Find(StandInPlayer.Roots.Select(r => r.transform), path.Trim('/').Split('/'), 0);

        static Transform Find(IEnumerable<Transform> level, string[] names, int i)
        {
            var name = names[i];
            var n = 0;
            var hash = name.LastIndexOf('#');
            // Only a # after the first character, followed by a number, is an index. "Item#3"
            // becomes Item with n 3. "#3" stays a plain name. "Item#0" parses to n 0 and so acts
            // like "Item".
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
            // A sibling counts only when it is itself active, so the index skips inactive
            // siblings.
            var named = level.Where(t => t.name == name && t.gameObject.activeSelf);
            // With an index only that one sibling is tried. Without one, each same-named sibling
            // is tried in turn, so the search moves on when a deeper name is not under the first.
            foreach (var t in n > 0 ? named.Skip(n - 1).Take(1) : named)
            {
                // At the last name the sibling itself is the result; otherwise its children become
                // the next level.
                var found = i == names.Length - 1 ? t : Find(Enumerable.Range(0, t.childCount).Select(t.GetChild), names, i + 1);
                if (found != null && found.gameObject.activeInHierarchy) return found;
            }
            return null;
        }

        static void Show(string path)
        {
            // Without a path every active root is printed; with a path only that subtree is
            // printed, and a bad path throws.
            var tops = path == null
                ? StandInPlayer.Roots.Where(r => r.activeInHierarchy).Select(r => r.transform).ToList()
                : new[] { Resolve(path) }.ToList();
            foreach (var t in tops) Print(t, 0);
        }

        static void Print(Transform t, int depth)
        {
            // Each line holds the name, then the type names of its buttons and input fields in
            // brackets, then every shown string in quotes, indented two spaces per depth. A child
            // of a root named OK that has a Button prints as "  OK [Button]".
            var texts = t.gameObject.GetComponents<Component>().Select(TextOf).Where(s => s != null);
            var kinds = t.gameObject.GetComponents<Component>().Where(c => c is Button || c is InputField || c is TMP_InputField).Select(c => c.GetType().Name);
            var extra = string.Concat(kinds.Select(k => $" [{k}]")) + string.Concat(texts.Select(s => $" \"{s}\""));
            Console.WriteLine(new string(' ', depth * 2) + t.name + extra);
            // Children that are inactive themselves are left out together with their whole
            // subtree.
            for (var i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i), depth + 1);
        }

        /// <summary>The text a component shows: any component with a public string property named text (UI and TMP
        /// texts, input fields).</summary>
        static string TextOf(Component c)
        {
            // Any public instance string property named text counts. A null value is dropped by
            // the filter in Print.
            var p = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
            return p != null && p.PropertyType == typeof(string) ? (string)p.GetValue(c) : null;
        }

        static void Click(string path)
        {
            // Listeners are invoked directly, with no pointer event, after the interactable check.
            // A frame then runs so their effects show.
            var button = Resolve(path).GetComponent<Button>() ?? throw new ArgumentException("no button at " + path);
            if (!button.IsInteractable()) throw new ArgumentException("button not interactable: " + path);
            button.onClick.Invoke();
            StandInPlayer.RunFrame();
            Console.WriteLine("clicked " + path);
        }

        static float[] Numbers(string line, int count)
        {
            // Skips the command word; every other word must parse as a float or the command fails.
            var numbers = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(float.Parse).ToArray();
            return numbers.Length == count ? numbers : throw new ArgumentException($"expected {count} numbers; " + Help);
        }

        /// <summary>Presses the mouse at the first screen point (pixels from the bottom left), moves it to each next
        /// one, a frame each, and releases it: a tap with one point, a drag with more.</summary>
        static void Drag(float[] xy)
        {
            // Frames run one after the press, one per further point and two after the release, so
            // a tap runs 3 and a two-point drag 4.
            Input.Press(new Vector3(xy[0], xy[1]));
            StandInPlayer.RunFrame();
            // Points come as x, y pairs from index 2. Numbers only ever yields 2 or 4 values, so i
            // + 1 stays in range.
            for (var i = 2; i < xy.Length; i += 2)
            {
                Input.Move(new Vector3(xy[i], xy[i + 1]));
                StandInPlayer.RunFrame();
            }
            Input.Release();
            StandInPlayer.RunFrame();
            StandInPlayer.RunFrame();
            Console.WriteLine(xy.Length == 2 ? "tapped" : "dragged");
        }

        /// <summary>The pointer enters (or leaves) the object at path, as the event system tells its handlers.</summary>
        static void Point(string path, bool enter)
        {
            var target = Resolve(path).gameObject;
            // Execute reaches only handlers on the target object itself, not its parents. It
            // returns false when there are none, and that is reported as an error.
            var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            var handled = enter
                ? UnityEngine.EventSystems.ExecuteEvents.Execute(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler)
                : UnityEngine.EventSystems.ExecuteEvents.Execute(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerExitHandler);
            if (!handled) throw new ArgumentException("no pointer handler at " + path);
            StandInPlayer.RunFrame();
            Console.WriteLine((enter ? "hovered " : "left ") + path);
        }

        /// <summary>Moves the slider at path to the value, as a user's drag of its handle does.</summary>
        static void Slide(string path, float value)
        {
            var slider = Resolve(path).GetComponent<Slider>() ?? throw new ArgumentException("no slider at " + path);
            // The value is read back for the message, so the message shows what the slider holds
            // after the set rather than the number typed.
            slider.value = value;
            StandInPlayer.RunFrame();
            Console.WriteLine("slid " + path + " to " + slider.value);
        }

        static void Type(string path, string text)
        {
            var target = Resolve(path);
            // A TMP input field is preferred. An object with only a legacy InputField goes to the
            // else branch, and one with neither throws.
            if (target.GetComponent<TMP_InputField>() is TMP_InputField tmp)
            {
                tmp.text = text;
                // onEndEdit is invoked by hand after the text is set, as if the user had finished
                // editing, so listeners that act at the end of an edit run.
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
