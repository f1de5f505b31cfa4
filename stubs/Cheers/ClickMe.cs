// Stand-in for the inspector tool's Cheers.ClickMe: marks a method that the editor shows as a button. It does
// nothing at run time.
using System;

namespace Cheers
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClickMe : Attribute
    {
    }
}
