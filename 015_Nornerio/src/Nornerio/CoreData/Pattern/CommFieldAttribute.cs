using System;

namespace Nornerio.CoreData.Pattern
{
    /// <summary>
    /// Binds a field, property or enum member to a name in the server's data, e.g. "user-id" or
    /// "user/name"; it has no default value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class CommFieldAttribute : Attribute, IBindInfo
    {
        private readonly string _name;

        public CommFieldAttribute(string name)
        {
            _name = name;
        }

        public string GetBindName()
        {
            return _name;
        }

        public object GetDefaultValue()
        {
            return null;
        }

        public PullGroup GetPullGroup()
        {
            return PullGroup.Optional;
        }
    }
}
