/*
 * Opens the QR code entry view by publishing a QRCodeEntryViewModel constructed with true. The
 * scanner hyperlink is returned once that publish has completed.
 */
using System;
using System.Threading.Tasks;
using Components.Topic.AppTopics;
using Nornerio.Bamboo.PubSub;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.HyperlinkOpeners
{
    public class ScannerHyperlinkOpenner : AHyperlinkOpener<ScannerHyperlink>
    {
        /// <summary>
        /// The publisher received at construction is this opener's only dependency.
        /// </summary>
        private IPub _pub;

        public ScannerHyperlinkOpenner(IPub pub)
        {
            _pub = pub;
        }

        public override async Task<ScannerHyperlink> OpenAsync(ScannerHyperlink hyperlink)
        {
            await _pub.Publish(new Components.QRCodeScan.QRCodeEntryViewModel(true));

            return hyperlink;
        }
    }
}
