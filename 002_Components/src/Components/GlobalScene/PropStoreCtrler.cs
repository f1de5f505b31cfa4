using System;
using System.Linq;
using Components.DataCenter;
using Components.Prop;
using GameBase.Http;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.StoredItem;
using Nornerio.Protocol;
using Nornerio.Protocol.API.Prop;
using Nornerio.Protocol.HTTP;
using Robertluo;
using UniRx;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace Components.GlobalScene
{
    /// <summary>
    /// The prop store's part of the GlobalDefault controller: Show asks the prop server for the seeds for sale of
    /// the kind asked for and shows the store with them.
    /// </summary>
    public partial class PropStoreCtrler : SubCtrler
    {
        /// <summary>What the store opens at: the reward the player wants, or a kind of stored item.</summary>
        public class Option
        {
            public PropertyRewardType rewardType;
            public StoredItemType storedItemType;
        }

        public IObservable<System.Reactive.Unit> Show(PropertyRewardType rewardType, StoredItemType storedItemType = StoredItemType.None) =>
            Show(new Option { rewardType = rewardType, storedItemType = storedItemType });

        /// <summary>Ends once the store shows the seeds; fails when the server gives none.</summary>
        public IObservable<System.Reactive.Unit> Show(Option option) =>
            Observable.Create<System.Reactive.Unit>(observer =>
            {
                Run();
                return Disposable.Empty;

                async void Run()
                {
                    try
                    {
                        var selector = Edn.MapOf(
                            Tuple.Create(Edn.Kw("reward", "type"), option.rewardType.ToString().ToEString()),
                            Tuple.Create(Edn.Kw("store", "type"), option.storedItemType.ToCommFieldKw()));
                        var executor = new RequestExecutor(RootTokenComm.Require, new JsonParser(), new EdnParser());
                        var seeds = await executor.Execute(new SeedForSaleRequest(new Uri(DataBaseUpdater.PropServerUrl), selector, null,
                            await App.dataUpdater.GetUserTokenAsync(), AcceptType.Edn));
                        await PushToView(new PropStoreView.Model { isShow = true, option = option, seeds = seeds ?? new PropertySeed[0] });
                    }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return;
                    }
                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
            });
    }
}
