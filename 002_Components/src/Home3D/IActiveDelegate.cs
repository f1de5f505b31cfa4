namespace Home3D
{
    /// <summary>An item of a GameObjectGroup that decides itself how it shows when the group is shown or hidden.</summary>
    public interface IActiveDelegate
    {
        void SetActive(bool active);
    }
}
