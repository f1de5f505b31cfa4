using System.Collections.Generic;

namespace GameBase
{
    /// <summary>The players of a room or hall.</summary>
    public class TUserList
    {
        public List<TCharacterBase> m_List = new List<TCharacterBase>();

        public void add(TCharacterBase user) => m_List.Add(user);

        public void Clear() => m_List.Clear();
    }
}
