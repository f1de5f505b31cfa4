namespace GameBase
{
    /// <summary>A player's grade and experience.</summary>
    public struct TGrade
    {
        public ulong curExp;
        public ulong upgradeExp;
        public int grade;
    }
}
