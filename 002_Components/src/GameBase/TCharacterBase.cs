using Components.Avatar;

namespace GameBase
{
    /// <summary>A player as the hall and the rooms know them: name, money, region, grade, guild and avatar.</summary>
    public class TCharacterBase
    {
        public string m_Name;
        public long m_Chip;
        public long m_Gold;
        public long m_Coins;
        public TSex AvatarSex;
        public TRegion m_Region;
        public TGrade m_Grade;
        public TConsortiaInfo m_Consortia;
        public AvatarItemSet m_Avatar = new AvatarItemSet();

        /// <summary>A character with a name; one read from nothing has none.</summary>
        public bool IsValid => !string.IsNullOrEmpty(m_Name);

        /// <summary>The chips (wuxing) the player has in the game.</summary>
        public void SetWuxingInGame(long wuxing)
        {
            m_Chip = wuxing;
        }

        public void SetRegionInGame(TRegion region)
        {
            m_Region = region;
        }

        public void SetGradeInGame(TGrade grade)
        {
            m_Grade = grade;
        }

        public void SetConsortiaInfoInGame(TConsortiaInfo consortia)
        {
            m_Consortia = consortia;
        }

        /// <summary>A copy that shares nothing the original may change later.</summary>
        public TCharacterBase deepCopy()
        {
            var copy = (TCharacterBase)MemberwiseClone();
            copy.m_Avatar = m_Avatar?.Clone();
            return copy;
        }
    }

    /// <summary>A player's region.</summary>
    public struct TRegion
    {
        public string regionID;
        public string regionName;
    }

    /// <summary>A player's sex as their avatar shows it.</summary>
    public enum TSex : byte
    {
        sxUnknown,
        sxMale,
        sxFemale,
    }
}
