using System;
using System.Linq;
using Robertluo;

namespace Nornerio.CoreData.Pattern.Extends
{
    public static class ExtendEnum
    {
        /// <summary>
        /// The member's IBindInfo name, or the member's own name when it has none.
        /// </summary>
        public static string GetBindName(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var info = field?.GetCustomAttributes(typeof(IBindInfo), true).FirstOrDefault() as IBindInfo;
            return info?.GetBindName() ?? value.ToString();
        }

        public static Edn ToCommFieldKw(this Enum value)
        {
            return value.GetBindName().ParseKw();
        }
    }
}
