using Components.DataCenter;
using Components.Prop;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.HyperlinkOpeners
{
    public class PayVerificationHyperlinkOpenner : AHyperlinkOpener<PayVerificationHyperlink>
    {
        /// <summary>
        /// Opener for pay-verification hyperlinks. It keeps a prop-buy controller and a database
        /// updater, both readonly and set only by this constructor.
        /// </summary>
        private readonly PropBuyCtrler _propBuyCtrler;
        private readonly DataBaseUpdater _dataBaseUpdater;

        public PayVerificationHyperlinkOpenner(PropBuyCtrler propBuyCtrler, DataBaseUpdater dataBaseUpdater)
        {
            _propBuyCtrler = propBuyCtrler;
            _dataBaseUpdater = dataBaseUpdater;
        }
    }
}
