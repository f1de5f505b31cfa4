using System;
using Common;
using Components.ServerEvent;
using NaughtyBezierCurves;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Components.InteractiveProp.Scripts
{
    /// <summary>
    /// Sends an interactive prop: to another player as a request through the client events, or as the fly effect
    /// across the table from the player's own seat.
    /// </summary>
    public class InteractiveCtrler
    {
        /// <summary>Uploads the request for the player to; the action's id is the link's position type.</summary>
        public IDisposable UploadInteractiveRequest(InteractiveSenderHyperlink hyperlink, string to) =>
            ClientSendEventComm.UploadAction(ServerEvent.Keyword.Action.InteractiveRequest,
                (hyperlink.PositionHyperlink?.PosType ?? PositionHyperlink.PositionType.None).GetBindName(), null,
                new Tuple<Edn, Edn>(EdnHelper.ParseKw("event/to"), to.ToEString()));

        /// <summary>
        /// Flies the prop from the own seat's avatar (view seat 0) to the middle of the table, where it goes; no room,
        /// no fly.
        /// </summary>
        public void FlyDesktopEffect(InteractiveSenderHyperlink hyperlink)
        {
            var table = RoomPlayerAvatar.GetInstance();
            if (table == null || table.Avatars.Length == 0) return;
            var self = table.Avatars[0];
            var path = new GameObject("DesktopPath").AddComponent<BezierCurve3D>();
            path.AddKeyPoint(self.transform.position);
            path.AddKeyPoint(table.transform.position);
            App.viewModelPubsub.Publish(new InteractiveSendView.Model
            {
                path = path,
                avatar = self,
                autoDestroy = true,
                effectShow = new EffectShowHyperlink { PositionHyperlink = hyperlink.PositionHyperlink },
                onSendEnd = () => Object.Destroy(path.gameObject),
            });
        }
    }
}
