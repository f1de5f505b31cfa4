using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.User
{
    public partial class UserPropInfo
    {
        /// <summary>"male" or "female"; the voices and avatars follow it.</summary>
        [CommField("user/sex")] public string sex;
        /// <summary>The code of the user's region, which names its dialect's voices.</summary>
        [CommField("user/region")] public string region;
        /// <summary>The hand helpers the user switched on or off; null while the user chose none.</summary>
        public StoredItem.Extends.GameAssistant.GameAssistantSettings assistants;
    }
}
