namespace Common.GameModel
{
    /// <summary>Whether a click on a seat's avatar may show it close up.</summary>
    public class AvatarCloseupModel
    {
        public bool canSeeCloseup;
    }
}
