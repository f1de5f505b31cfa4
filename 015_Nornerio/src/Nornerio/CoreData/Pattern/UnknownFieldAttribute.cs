using System;

namespace Nornerio.CoreData.Pattern
{
    /// <summary>
    /// Marks the enum member that a keyword matching no other member maps to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class UnknownFieldAttribute : Attribute
    {
    }
}
