// Stand-in for the app's version update (App.VersionUpdate): this build has no update source, so no check
// finds a newer version.
namespace Components.Update
{
    public class UpdateController
    {
        /// <summary>The update status that UpdateVersionTopic carries.</summary>
        public enum StatusType
        {
        }

        /// <summary>Whether opening the settings checks for an update.</summary>
        public bool IsCheckWhenOpenSettings => false;

        /// <summary>Whether the user turned down the last update offered.</summary>
        public bool IsUserCancel => false;

        public void ManualCheck(bool showResult)
        {
        }
    }
}
