namespace GameBase
{
    public partial class RoomCommDataBase
    {
        /// <summary>The user's own player in the room.</summary>
        public TCharacterBase self = new TCharacterBase();

        /// <summary>The players in the room.</summary>
        public TUserList m_UserList = new TUserList();
    }
}
