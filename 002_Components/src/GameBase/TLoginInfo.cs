namespace GameBase
{
    /// <summary>
    /// The signed-in user as the game servers know them.
    /// </summary>
    public class TLoginInfo
    {
        public string userName;
    }
}
