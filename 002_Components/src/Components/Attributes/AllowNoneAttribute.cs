using System;

namespace Components.Attributes
{
    /// <summary>Marks a serialized field that may be left unset: the code checks it for null.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AllowNoneAttribute : Attribute { }
}
