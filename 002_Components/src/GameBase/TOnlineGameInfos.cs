/*
 * One shared instance, created when the class is first used, holds the sign of the game being
 * played.
 */
namespace GameBase
{
    /// <summary>The game being played online.</summary>
    public class TOnlineGameInfos
    {
        static readonly TOnlineGameInfos s_instance = new TOnlineGameInfos();

        public string gameSign;

        public static TOnlineGameInfos instance()
        {
            return s_instance;
        }
    }
}
