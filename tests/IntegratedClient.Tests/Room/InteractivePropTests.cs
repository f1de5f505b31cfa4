/*
 * Tests that play the send effect of an interactive prop in the room scene. The first test
 * publishes an InteractiveSendView.Model with its own Bezier path and checks the flight, the
 * sender's animation, the end callback and a clear. The second test opens an interactive-sender
 * hyperlink through App.CljSystem and checks the flight from the own seat toward the table's
 * middle. Both tests read the prop as the first child of entitiesParent and advance time with
 * Frames.
 */
using System;
using Components;
using Components.Avatar;
using Components.InteractiveProp.Scripts;
using Nornerio.ClojureTool;
using NaughtyBezierCurves;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // A prop sent from one seat to another: InteractiveSendView plays the send timeline, the sender's avatar
    // animating while the prop flies the Bezier path to its target.
    public sealed class InteractivePropTests : IDisposable
    {
        readonly RoomClient client = new RoomClient();

        public void Dispose() => client.Dispose();

        [Fact]
        public void A_prop_sent_from_a_seat_flies_its_path_to_the_target_seat_and_a_clear_takes_it_away()
        {
            // Runs one frame, loads the room scene, and waits for the send view before placing the
            // avatars.
            StandInPlayer.RunFrame(0f);
            App.SceneLoader.LoadScene(SceneType.RoomScene);
            RunUntil(() => Find("Table/InteractiveSend") != null);
            var sender = Find("Table/Avatars/Seat_0").GetComponent<AvatarPlayer>();
            var target = Find("Table/Avatars/Seat_2").transform;
            // The seats sit 6 apart on z at height 1, which the assertions on position below
            // depend on.
            sender.transform.position = new Vector3(0, 1, -3);
            target.position = new Vector3(0, 1, 3);
            var path = new GameObject("Path").AddComponent<BezierCurve3D>();
            // Both handles are raised by 2, so the curve arcs above y = 1 between the seats.
            path.AddKeyPoint(sender.transform.position).RightHandleLocalPosition = new Vector3(0, 2, 0);
            path.AddKeyPoint(target.position).LeftHandleLocalPosition = new Vector3(0, 2, 0);

            // Counts onSendEnd calls to show the callback fires once, and only when the flight
            // ends.
            var ended = 0;
            var link = new EffectShowHyperlink { EffectShowType = EffectShowType.Normal };
            App.viewModelPubsub.Publish(new InteractiveSendView.Model
            {
                path = path, avatar = sender, effectShow = link, entityContext = "game-1", onSendEnd = () => ended++,
            });
            var parent = Find("Table/InteractiveSend/entitiesParent").transform;
            var prop = parent.GetChild(0);
            // Mid-flight at 0.5 s the prop is above the seats' height and strictly between them on
            // z.
            Frames(0.5f);
            Assert.True(prop.gameObject.activeSelf);
            Assert.True(prop.position.y > 1 && prop.position.z > -3 && prop.position.z < 3);
            Assert.Equal("send", sender.PlayingAnim);
            Assert.Equal(0, ended);

            // By 1.2 s in total the flight has ended: the callback has fired once, the prop is at
            // the target, and the sender's animation has stopped.
            Frames(0.7f);
            Assert.Equal(1, ended);
            Assert.True(target.position == prop.position);
            Assert.Null(sender.PlayingAnim);

            // The clear names the same entityContext and link as the send.
            App.viewModelPubsub.Publish(new InteractiveSendView.Model { clear = true, entityContext = "game-1", effectShow = link });
            Frames(0.1f);
            // Unity's overloaded == makes the destroyed prop compare equal to null.
            Assert.True(prop == null);
        }

        [Fact]
        public void A_sender_link_without_a_recipient_flies_the_prop_from_the_own_seat_to_the_middle_of_the_table()
        {
            StandInPlayer.RunFrame(0f);
            App.SceneLoader.LoadScene(SceneType.RoomScene);
            RunUntil(() => Find("Table/InteractiveSend") != null);
            var self = Find("Table/Avatars/Seat_0").GetComponent<AvatarPlayer>();
            self.transform.position = new Vector3(0, 1, -3);
            // The middle is the position of the Avatars parent.
            var middle = Find("Table/Avatars").transform.position;

            App.CljSystem.Dispatch(Clj.Read("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/interactive-sender" +
                                            " :position {:position/type :position.type/fly}}}"));
            var parent = Find("Table/InteractiveSend/entitiesParent").transform;
            // The prop is made only after the event has been handled, so the test waits for it
            // instead of reading it at once.
            RunUntil(() => parent.childCount == 1);
            var prop = parent.GetChild(0);
            Frames(0.5f);
            // At 0.5 s the prop is on its way, between the own seat and the middle on z.
            Assert.True(prop.position.z > -3 && prop.position.z < middle.z);
            Assert.Equal("send", self.PlayingAnim);
            Frames(0.7f);
            // With no clear sent, the prop is gone once its flight ends.
            Assert.True(prop == null);
        }
    }
}
