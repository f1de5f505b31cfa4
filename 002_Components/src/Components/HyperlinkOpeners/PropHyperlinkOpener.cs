/*
 * Opens a prop hyperlink. The prop id is first resolved to a Property through the database
 * updater. The hyperlink's ActionWhenOpen then decides whether the fast prop package uses the
 * prop, transfers it, or shows its panel. The public entry wraps this work in
 * ExceptionHelper.SafeInvokeAsync with a fixed network-error message.
 */
using Components.DataCenter;
using Components.ExceptionUtils;
using Components.GlobalScene;
using Components.Prop;
using Components.PropSystem;
using GameBase.Http;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Prop;
using System;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class PropHyperlinkOpener : AHyperlinkOpener<PropHyperlink>
    {
        private readonly FastPropPackageCtrler _propPackage;
        private readonly DataBaseUpdater _dataBaseUpdater;

        public PropHyperlinkOpener(FastPropPackageCtrler propPackage, DataBaseUpdater dataBaseUpdater)
        {
            _propPackage = propPackage;
            _dataBaseUpdater = dataBaseUpdater;
        }

        public override async Task<PropHyperlink> OpenAsync(PropHyperlink hyperlink)
        {
            return await ExceptionHelper.SafeInvokeAsync(() => Open(hyperlink), "网络异常");
        }

        async Task<PropHyperlink> Open(PropHyperlink hyperlink)
        {
            // A null or empty prop id returns null, so no lookup and no panel happen.
            if (string.IsNullOrEmpty(hyperlink.propId))
            {
                return null;
            }
            
            Property property = await _dataBaseUpdater.GetOrSyncProp(hyperlink.propId).ToTask();
            
            // Only Use and Transfer act directly; every other value shows the prop panel.
            switch (hyperlink.ActionWhenOpen)
            {
                case ActionWhenOpen.Use:
                    _propPackage.propUseCtrler.UseProperty(property).ForceRun();
                    break;
                
                case ActionWhenOpen.Transfer:
                    _propPackage.Transfer(property);
                    break;
                
                default:
                    // The panel shows the property's own effect mode, falling back to Store, and
                    // displays the hyperlink's text.
                    _propPackage.ShowPropPanel(property, property.GetPropEffectModeOrDefault(PropEffectMode.Store), arrange: true, text: hyperlink.text);
                    break;
            }
            
            return hyperlink;
        }
    }
}
