/*
 * Collects optional extra values for a prop action and turns them into an EDN map. That map is
 * nested under recycle/context by PropRecycleRequest and under use/context by PropUseRequest.
 */
using System;
using System.Linq;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.PullAPI;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropActionContext
    {
        private readonly Guid? _addressId;
        private readonly string _phoneNumber;
        private readonly string _nickName;
        private readonly string _optionName;

        public PropActionContext(Guid? addressId = null, string phoneNumber = null, string nickName = null, string optionName = null)
        {
            _addressId = addressId;
            _phoneNumber = phoneNumber;
            _nickName = nickName;
            _optionName = optionName;
        }

        /// <summary>
        /// Builds one pair per field, then keeps only the pairs whose value is non-null. For
        /// example, only a phone number set gives a one-entry map under phone-redeem/phone-number.
        /// An empty string is not null, so it is kept.
        /// </summary>
        public EMap ToEdn()
        {
            var raw = new []
            {
                new Tuple<Edn, Edn>(Edn.Kw("address", "id"), _addressId == null ? null : Edn.NewEUuid(_addressId.Value)),
                new Tuple<Edn, Edn>(Edn.Kw("phone-redeem", "phone-number"), _phoneNumber?.ToEString()),
                new Tuple<Edn, Edn>(Edn.Kw("user", "nick-name"), _nickName?.ToEString()),
                new Tuple<Edn, Edn>(Edn.Kw("option", "name"), _optionName?.ToEString()),
            };

            var final = raw.FilterNullValue().ToArray();
            if (final.Length > 0)
            {
                return Edn.MapOf(final) as EMap;
            }

            // Returning null when no field is set lets the calling requests drop the whole context
            // key through FilterNullValue, instead of sending an empty map.
            return null;
        }
    }
}
