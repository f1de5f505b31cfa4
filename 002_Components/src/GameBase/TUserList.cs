using System.Collections.Generic;

namespace GameBase
{
    /// <summary>The players of a room or hall.</summary>
    public class TUserList
    {
        public List<TCharacterBase> m_List = new List<TCharacterBase>();
    }
}
