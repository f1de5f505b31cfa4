namespace Components.Avatar
{
    /// <summary>A part of an avatar: its category, and what it is made of.</summary>
    public interface IAvatarItem
    {
        AvatarCategory category { get; }

        /// <summary>The name of the part's object.</summary>
        string ObjectName { get; }
    }

    /// <summary>A part that is an object of its own, by id.</summary>
    public class AvatarGameObjectItem : IAvatarItem
    {
        public string id;
        public AvatarCategory category { get; set; }
        public string ObjectName => id;
    }

    /// <summary>A part that is a mesh with a material, by their ids; an empty slot has neither id.</summary>
    public class AvatarMeshItem : IAvatarItem
    {
        public string meshId;
        public string matId;
        public AvatarCategory category { get; set; }
        /// <summary>The body the mesh is made for.</summary>
        public AvatarCharacter character { get; set; }
        public string ObjectName => meshId + "." + matId;
    }
}
