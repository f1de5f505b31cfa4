// Stand-in for the Cheers inspector attributes: ClickMe puts a button for a method in the editor's inspector. The
// stand-in has no inspector, so nothing reads it.
using System;

namespace Cheers
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClickMeAttribute : Attribute
    {
        public readonly string label;
        public ClickMeAttribute(string label = null) { this.label = label; }
    }
}
