namespace Components.Avatar
{
    /// <summary>The slot of an avatar a part fills.</summary>
    public enum AvatarCategory : byte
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

    /// <summary>The body a mesh part is made for.</summary>
    public enum AvatarCharacter : byte
    {
        Unknown,
        Male,
        Female,
    }
}
