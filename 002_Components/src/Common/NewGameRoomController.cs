/*
 * Room-level controller that builds the room-info source and the game and card sub-controllers,
 * each of which pushes models through this controller. Its Dispose releases the room-info source
 * after the base class is disposed.
 */
using System;
using System.Collections.Generic;
using Components;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Common {
    public class NewGameRoomController : QueuedModelingViewController {
        private readonly IDisposable _disposable;
        private readonly List<NewGameSubCtrler> _subCtrlers;
        public NewGameRoomController(IPub pub) : base(pub) {
            _disposable = new CompositeDisposable() {
                new NewGameRoomInfo(PushToView),
            };
            _subCtrlers = new List<NewGameSubCtrler>() {
                new NewGameGameController(this),
                new NewGameCardController(this)
            };
        }

        public override void Dispose() {
            base.Dispose();
            _disposable?.Dispose();
        }
    }
}
