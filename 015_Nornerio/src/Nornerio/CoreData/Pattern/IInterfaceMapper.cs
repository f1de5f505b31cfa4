using System;

namespace Nornerio.CoreData.Pattern
{
    /// <summary>
    /// Implemented by attributes on an interface: picks the class a map is read into from the
    /// map's id field. Mappers are asked in ascending priority, and the first non-null type wins.
    /// </summary>
    public interface IInterfaceMapper
    {
        string GetIdField();
        Type GetExpectedType(string id);
        int GetPriority();
    }
}
