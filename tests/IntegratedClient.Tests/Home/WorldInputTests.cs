/*
 * Drives world input in a room-scene app with simulated pointer presses and checks what reaches
 * the click and drag listeners and the topics. Drag presses at the first point and moves through
 * each later x,y pair, running a frame after each step. It then releases and runs two frames, so a
 * single point makes a plain click. The constructor publishes a host-room tap model, so taps on
 * the room's target are recorded by name.
 */
using System;
using System.Collections.Generic;
using Components;
using Components.RoomStoredItems;
using Components.WorldInput;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.Home
{
    // The world input: AppController ticks WorldInputManager each frame, which raycasts the pointer's presses
    // from the room's camera and hands clicks and drags to the listeners of the layers hit (RoomScene's host room
    // tap target on the Room layer, its cards' area on the Cards layer); Escape goes out as a PressKeyTopic.
    public sealed class WorldInputTests : IDisposable
    {
        readonly HomeApp app = new HomeApp(SceneType.RoomScene);
        readonly List<string> taps = new List<string>();

        public WorldInputTests()
        {
            // Wait blocks until the model is published, so the tap handler is in place before any
            // test presses.
            App.viewModelPubsub.Publish(new HostRoomTapEventView.Model { OnTap = (setting, name) => taps.Add(name) }).Wait();
        }

        public void Dispose() => app.Dispose();

        /// <summary>
        /// Takes an even number of values, x then y, in screen coordinates.
        /// </summary>
        static void Drag(params float[] xy)
        {
            Input.Press(new Vector3(xy[0], xy[1]));
            HomeApp.Frames(1);
            for (var i = 2; i < xy.Length; i += 2)
            {
                Input.Move(new Vector3(xy[i], xy[i + 1]));
                HomeApp.Frames(1);
            }
            Input.Release();
            HomeApp.Frames(2);
        }

        sealed class Listener : IClickListener
        {
            public readonly List<bool> Clicks = new List<bool>();

            /// <summary>
            /// Records each click's hit flag and returns it as the result.
            /// </summary>
            public bool OnClick(bool hit, RaycastHit hitInfo, bool overUI)
            {
                Clicks.Add(hit);
                return hit;
            }
        }

        static DragLineHitListener Cards => GameObject.Find("Table/CardsArea").GetComponent<DragLineHitListener>();

        [Fact]
        public void A_click_and_a_drag_reach_their_listeners()
        {
            // A press and release at the screen centre with no move is a click on the host room
            // target.
            Drag(960, 540);
            Assert.Equal(new[] { "HostDecoration" }, taps);

            var dragged = new List<string>();
            Cards.OnStart = hit => dragged.Add("start " + hit.collider.name);
            Cards.OnDraging = hit => dragged.Add("drag");
            Cards.OnStop = () => dragged.Add("stop");
            // Moving along y 353 starts on the cards area and gives start, then drag, then stop,
            // without counting as a tap.
            Drag(960, 353, 1100, 353, 1200, 353);
            Assert.Equal("start CardsArea", dragged[0]);
            Assert.Contains("drag", dragged);
            Assert.Equal("stop", dragged[dragged.Count - 1]);
            Assert.Single(taps);
        }

        [Fact]
        public void A_click_on_no_layer_reaches_no_listener_and_a_press_not_moved_is_a_click()
        {
            var listener = new Listener();
            // Adds a second listener on the Cards layer alongside the cards area.
            App.WorldInputManager.RegisterLayer("Cards", listener);
            // A click at 100,100 hits nothing on the layers.
            Drag(100, 100);
            Assert.Empty(taps);
            // The listeners hear that the click went elsewhere.
            Assert.Equal(new[] { false }, listener.Clicks);

            var stopped = 0;
            Cards.OnStop = () => stopped++;
            // A press on the cards area without a move still ends the drag once and counts as a
            // hit click there.
            Drag(960, 353);
            Assert.Equal(1, stopped);
            Assert.Contains(true, listener.Clicks);
        }

        [Fact]
        public void Escape_is_told_on_the_topics()
        {
            var keys = new List<KeyCode>();
            App.Topics.Subscribe<PressKeyTopic>(t => keys.Add(t.KeyCode));
            Input.PressKey(KeyCode.Escape);
            // Two frames let the key press be read and its topic published.
            HomeApp.Frames(2);
            Assert.Equal(new[] { KeyCode.Escape }, keys);
        }
    }
}
