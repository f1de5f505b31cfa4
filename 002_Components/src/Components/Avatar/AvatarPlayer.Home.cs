namespace Components.Avatar
{
    /// <summary>The player of an avatar; the avatars' part gives it its members.</summary>
    public partial class AvatarPlayer : UnityEngine.MonoBehaviour
    {
    }
}
