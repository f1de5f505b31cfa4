/*
 * Starts and stops the app's account-time subscriptions. StartAccounts adds each subscription to
 * one CompositeDisposable, and StopAccounts disposes that whole set at once. The hyperlink openers
 * need the global scene's controllers, so they are registered only after the scene loader reports
 * that GlobalDefault has finished loading.
 */
using System;
using Components;
using Components.GlobalScene;
using Components.HyperlinkOpeners;
using Components.NetworkDiagnosis;
using Components.ServerEvent;
using Components.ServerEvent.Scripts.Handler;
using UniRx;

namespace Common
{
    public partial class AppController
    {
        /// <summary>
        /// After this CompositeDisposable is disposed, UniRx disposes anything added to it at once.
        /// A StartAccounts that follows StopAccounts would therefore see its subscriptions torn
        /// down immediately.
        /// </summary>
        private readonly CompositeDisposable _accounts = new CompositeDisposable();

        /// <summary>
        /// The server's event stream, opened at the first login, its events handed to the client system; the
        /// network diagnosis; and the hyperlink openers, registered once GlobalDefault's controller is up, which
        /// open the typed hyperlinks the client system opens.
        /// </summary>
        void StartAccounts()
        {
            _accounts.Add(ServerEventCommNew.Subscribe(App.Topics));
            _accounts.Add(ServerEventHandlerComm.Subscribe());
            _accounts.Add(new NetworkDiagnoseCtrler().Subscribe(App.Topics));
            _accounts.Add(App.openerHub.Follow(App.CljSystem));
            // The filter passes every load of GlobalDefault, and each pass registers a new set of
            // openers with the hub.
            _accounts.Add(App.SceneLoader.OnSceneLoadFinish.Where(scene => scene == SceneType.GlobalDefault)
                .Subscribe(_ => RegisterOpeners(App.GlobalSceneCtrler)));
        }

        void StopAccounts() => _accounts.Dispose();

        /// <summary>
        /// Each opener is built with the controllers it opens into, taken from the given scene
        /// controller, and with App-wide objects such as Topics, viewModelPubsub and dataUpdater.
        /// </summary>
        static void RegisterOpeners(GlobalSceneController global)
        {
            var hub = App.openerHub;
            hub.Register(new InteractiveHyperlinkOpener(App.viewModelPubsub));
            hub.Register(new InteractiveResponseHyperlinkOpener());
            hub.Register(new MessageContentsHyperlinkOpener(global.PropLetterCtrler));
            hub.Register(new MessageSenderHyperlinkOpener(global.FriendsViewCtrler));
            hub.Register(new MusicBoxHyperlinkOpener());
            hub.Register(new PayVerificationHyperlinkOpenner(global.PropBuyCtrler, App.dataUpdater));
            hub.Register(new PropBuyHyperlinkOpener(global.PropStoreCtrler, App.dataUpdater));
            hub.Register(new PropHyperlinkOpener(global.FastPropPackageCtrler, App.dataUpdater));
            hub.Register(new PropPackageHyperlinkOpener(global.FastPropPackageCtrler, App.dataUpdater));
            hub.Register(new RankBoardHyperlinkOpener(global.RankBoardCtrler));
            hub.Register(new RealTimeCommunicationHyperlinkOpener(App.Topics));
            hub.Register(new RecordHyperlinkOpener(global.GameRecordCtrler, App.viewModelPubsub));
            hub.Register(new RecordManagerHyperlinkOpener(global.GameRecordCtrler));
            hub.Register(new ScannerHyperlinkOpenner(App.viewModelPubsub));
        }
    }
}
