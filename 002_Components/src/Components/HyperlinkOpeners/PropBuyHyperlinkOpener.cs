/*
 * Opens a prop-buy hyperlink by resolving its seed id with the database updater's GetOrSyncSeed
 * and passing the resulting seed to the store controller's OnBuySeed. OpenAsync runs this work
 * inside ExceptionHelper.SafeInvokeAsync with a fixed network-error message, so a failing lookup
 * is handled by that helper rather than by the caller.
 */
using Components.DataCenter;
using Components.ExceptionUtils;
using Components.GlobalScene;
using Components.PropSystem;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Prop;
using Nornerio.Unishare.Uniface;
using System;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class PropBuyHyperlinkOpener : AHyperlinkOpener<PropBuyHyperlink>
    {
        private readonly PropStoreCtrler _propStoreCtrler;
        private readonly DataBaseUpdater _dataBaseUpdater;

        public PropBuyHyperlinkOpener(PropStoreCtrler propStoreCtrler, DataBaseUpdater dataBaseUpdater)
        {
            _propStoreCtrler = propStoreCtrler;
            _dataBaseUpdater = dataBaseUpdater;
        }

        public override async Task<PropBuyHyperlink> OpenAsync(PropBuyHyperlink hyperlink)
        {
            return await ExceptionHelper.SafeInvokeAsync(() => Open(hyperlink), "网络异常");
        }

        public async Task<PropBuyHyperlink> Open(PropBuyHyperlink hyperlink)
        {
            // A null or empty seed id skips the lookup and yields null instead of the hyperlink.
            if (String.IsNullOrEmpty(hyperlink.seedId))
            {
                return null;
            }

            // The observable from GetOrSyncSeed is converted with ToTask so it can be awaited.
            var seed = await _dataBaseUpdater.GetOrSyncSeed(hyperlink.seedId).ToTask();

            _propStoreCtrler.OnBuySeed(seed);
            
            return hyperlink;
        }
    }
}
