/*
 * A field-only value type holding a guild's name, level and prestige.
 */
namespace GameBase
{
    /// <summary>A player's guild.</summary>
    public struct TConsortiaInfo
    {
        public string Name;
        public int Level;
        public int Prestige;
    }
}
