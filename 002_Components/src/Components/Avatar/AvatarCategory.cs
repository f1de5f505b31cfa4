namespace Components.Avatar
{
    /// <summary>The parts an avatar is dressed in.</summary>
    public enum AvatarCategory
    {
        Unknown,
        Head,
        Hair,
        Eyes,
        Eyelashes,
        BodyUpper,
        BodyLower,
        Cloth,
        Pants,
        Shoes,
        Decorations,
    }
}
