namespace GameBase
{
    /// <summary>A player as the legacy servers describe one.</summary>
    public partial class TCharacterBase
    {
        public string m_Name;
        public TConsortiaInfo m_Consortia;
    }
}
