// Stand-in for the Cheers editor attributes: marks for the inspector, which nothing reads at run time.
using System;

namespace Cheers
{
    /// <summary>Puts a button in the inspector that runs the method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClickMeAttribute : Attribute { }

    /// <summary>Shows the field in the inspector without letting it be edited.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReadOnlyAttribute : Attribute { }
}
