using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// Each kind of token login posts to the path named by its bind name.
    /// </summary>
    public enum TokenRequestType
    {
        [CommField("lin-quick")] LinQuick,
        /// <summary>A phone number and the SMS code sent to it.</summary>
        [CommField("phone-token")] PhoneToken
    }
}
