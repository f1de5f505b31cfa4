using System;

namespace Components.EditorExtension
{
    /// <summary>The label the inspector shows for a serialized field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ShowAsAttribute : Attribute
    {
        public readonly string Label;

        public ShowAsAttribute(string label)
        {
            Label = label;
        }
    }
}
