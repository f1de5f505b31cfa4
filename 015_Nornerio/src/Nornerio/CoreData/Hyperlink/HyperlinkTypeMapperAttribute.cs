using System;
using System.Linq;
using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink
{
    /// <summary>
    /// Reads a hyperlink map as its typed hyperlink: the :hyperlink/type keyword :hyperlink.type/rank-board names
    /// RankBoardHyperlink of Nornerio.CoreData.Hyperlink.Extends.Types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class HyperlinkTypeMapperAttribute : Attribute, IInterfaceMapper
    {
        private const string TypeNs = "hyperlink.type/";
        private const string TypesNs = "Nornerio.CoreData.Hyperlink.Extends.Types.";

        public string GetIdField() => "hyperlink/type";

        public int GetPriority() => 0;

        /// <summary>The typed hyperlink of the id ("hyperlink.type/rank-board"); null when there is none.</summary>
        public Type GetExpectedType(string id) => TypeOf(id);

        public static Type TypeOf(string id)
        {
            if (id == null || !id.StartsWith(TypeNs)) return null;
            var name = string.Concat(id.Substring(TypeNs.Length).Split('-')
                .Where(part => part.Length > 0)
                .Select(part => char.ToUpperInvariant(part[0]) + part.Substring(1)));
            var type = typeof(IHyperlink).Assembly.GetType(TypesNs + name + "Hyperlink");
            return type != null && typeof(IHyperlink).IsAssignableFrom(type) ? type : null;
        }
    }
}
