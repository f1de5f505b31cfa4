// Stand-in for the Cheers inspector attributes: labels, path finding and conditional and read-only display of serialized
// fields, and ClickMe, which puts a button for a method in the inspector. The host has no inspector, so they
// only carry what they are given.
using System;

namespace Cheers
{
    /// <summary>How the inspector finds the object of a field.</summary>
    public enum PathFindMethod
    {
        Manual,
        ByName,
    }

    /// <summary>The label the inspector shows for a field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LabelTextAttribute : Attribute
    {
        public readonly string Text;
        public LabelTextAttribute(string text) { Text = text; }
    }

    /// <summary>Where the inspector finds a field's object: set by hand, or at a path under the object.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PathFindByAttribute : Attribute
    {
        public readonly PathFindMethod Method;
        public readonly string Path;
        public PathFindByAttribute(PathFindMethod method, string path = null) { Method = method; Path = path; }
    }

    /// <summary>A bool field shown as a switch for the fields that name it (ThatIf).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class OnOffAttribute : Attribute
    {
        public readonly string Name;
        public OnOffAttribute(string name) { Name = name; }
    }

    /// <summary>A field shown only while the named switch is on.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ThatIfAttribute : Attribute
    {
        public readonly string Switch;
        public ThatIfAttribute(string @switch) { Switch = @switch; }
    }

    /// <summary>A method the inspector offers as a button.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClickMeAttribute : Attribute
    {
        public readonly string Label;
        public ClickMeAttribute(string label = null) { Label = label; }
    }

    /// <summary>Shows the field in the inspector without letting it be edited.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReadOnlyAttribute : Attribute { }
}
