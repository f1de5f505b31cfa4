/*
 * Refreshes the fast prop package for a prop-package hyperlink's prop id. When the database does
 * not yet hold the hyperlink's data, that data is synced through the database updater before the
 * refresh.
 */
using Components.DataCenter;
using Components.ExceptionUtils;
using Components.GlobalScene;
using Components.Prop;
using Components.PropSystem;
using GameBase.Http;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Query;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Prop;
using System;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class PropPackageHyperlinkOpener : AHyperlinkOpener<PropPackageHyperlink>
    {
        private readonly FastPropPackageCtrler _propPackage;
        private readonly DataBaseUpdater _dataBaseUpdater;

        public PropPackageHyperlinkOpener(FastPropPackageCtrler propPackage, DataBaseUpdater dataBaseUpdater)
        {
            _propPackage = propPackage;
            _dataBaseUpdater = dataBaseUpdater;
        }

        public override async Task<PropPackageHyperlink> OpenAsync(PropPackageHyperlink hyperlink)
        {
            if (!_dataBaseUpdater.HitInDatabase(hyperlink))
            {
                // The sync is awaited through SafeInvokeAsync with a null handler, and its result
                // is discarded.
                await ExceptionHelper.SafeInvokeAsync(() => _dataBaseUpdater.SyncHyperlinkData(hyperlink).ToTask(), (Func<Exception, Task<IHyperlink>>)null);
            }

            // The prop id serves both as the package to refresh and as the refresh target.
            _propPackage.RefreshFastPropPackage(hyperlink.propId, refreshTarget: hyperlink.propId);
            
            return hyperlink;
        }
    }
}
