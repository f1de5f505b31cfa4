using System;

namespace Components.Attributes
{
    /// <summary>Marks a serialized field that may be left empty in the scene.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AllowNoneAttribute : Attribute
    {
    }
}
