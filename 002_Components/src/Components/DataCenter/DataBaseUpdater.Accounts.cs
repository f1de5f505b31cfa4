using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Components.Network;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.Prop;
using Nornerio.Protocol;
using Nornerio.Protocol.API.Prop;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Robertluo;
using UniRx;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace Components.DataCenter
{
    public partial class DataBaseUpdater
    {
        /// <summary>The property server's pull API.</summary>
        private static readonly Uri PropServer = new Uri("https://prop.platform-host.example/api");

        private static readonly EdnParser EdnReader = new EdnParser();

        /// <summary>The prop from App.database, else from the property server, then kept there.</summary>
        public IObservable<Property> GetOrSyncProp(string propId) =>
            App.database.Properties.TryGetValue(propId, out var prop)
                ? Observable.Return(prop)
                : Observable.Defer(() => SyncProp(propId).ToObservable());

        /// <summary>The seed from App.database, else from the property server, then kept there.</summary>
        public IObservable<PropertySeed> GetOrSyncSeed(string seedId) =>
            App.database.Seeds.TryGetValue(seedId, out var seed)
                ? Observable.Return(seed)
                : Observable.Defer(() => SyncSeed(seedId).ToObservable());

        /// <summary>Whether App.database has the data the hyperlink names (a prop link's prop, a buy link's seed).</summary>
        public bool HitInDatabase(IHyperlink hyperlink) => hyperlink switch
        {
            PropPackageHyperlink p => App.database.Properties.ContainsKey(p.propId),
            PropHyperlink p => App.database.Properties.ContainsKey(p.propId),
            PropBuyHyperlink b => App.database.Seeds.ContainsKey(b.seedId),
            _ => true,
        };

        /// <summary>Fetches the data the hyperlink names into App.database; then the hyperlink.</summary>
        public IObservable<IHyperlink> SyncHyperlinkData(IHyperlink hyperlink) => Observable.Defer(() => SyncData(hyperlink).ToObservable());

        private async Task<IHyperlink> SyncData(IHyperlink hyperlink)
        {
            switch (hyperlink)
            {
                case PropPackageHyperlink p: await SyncProp(p.propId); break;
                case PropHyperlink p: await SyncProp(p.propId); break;
                case PropBuyHyperlink b: await SyncSeed(b.seedId); break;
            }
            return hyperlink;
        }

        /// <summary>Uses the prop at the property server and keeps the prop it gives back.</summary>
        public async Task<Property> UseProp(Property property)
        {
            var executor = new RequestExecutor(BestHttpProxy.RequestDelegate, new JsonParser(), EdnReader);
            var used = await executor.Execute(new PropUseRequest(PropServer, property.id, null, null, await GetUserTokenAsync(), AcceptType.Edn));
            return App.database.Properties[used.id.ToString()] = used;
        }

        private async Task<Property> SyncProp(string propId)
        {
            var prop = await EntityById<Property>(Edn.VecOf(Edn.Kw("prop", "id"), Edn.NewEUuid(Guid.Parse(propId))));
            return App.database.Properties[propId] = prop;
        }

        private async Task<PropertySeed> SyncSeed(string seedId)
        {
            var seed = await EntityById<PropertySeed>(Edn.VecOf(Edn.Kw("seed", "id"), seedId.ToEString()));
            return App.database.Seeds[seedId] = seed;
        }

        /// <summary>The entity of the lookup ref ([:prop/id id]) as the property server gives it.</summary>
        private async Task<T> EntityById<T>(Edn lookupRef)
        {
            var request = new DataEntityByIdRequest(PropServer, (Edn.EVector) lookupRef, null, await GetUserTokenAsync(), AcceptType.Edn);
            var response = await BestHttpProxy.RequestDelegate(request.ToHttpRequest());
            var error = request.Validate(response, EdnReader);
            if (error != null) throw error;
            var body = Encoding.UTF8.GetString(response.GetContent() ?? Array.Empty<byte>());
            if (!EdnReader.TryParse<T>(body, out var entity) || entity == null)
                throw new InvalidOperationException($"the property server has no {lookupRef}");
            return entity;
        }
    }
}
