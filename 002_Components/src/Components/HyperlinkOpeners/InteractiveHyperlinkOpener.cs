/*
 * Handles interactive-sender hyperlinks. A hyperlink with a target user is uploaded as an
 * interactive request to that user. A fly-positioned hyperlink opened away from home plays a
 * desktop fly effect through the global scene's interactive controller. The constructor also
 * listens for app status changes, and each time the status becomes AtHome it publishes a clearing
 * model with a fly effect to the view opener.
 */
using System.Threading.Tasks;
using Components.DataCenter;
using Components.ServerEvent;
using static Components.ServerEvent.Keyword;
using Nornerio.Bamboo.PubSub;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern.Extends;
using Components.ServerEvent.Scripts.Handler;

namespace Components.HyperlinkOpeners
{
    public class InteractiveHyperlinkOpener: AHyperlinkOpener<InteractiveSenderHyperlink>
    {
        /// <summary>
        /// Holds the PubSub passed to the constructor; only its publishing side is used.
        /// </summary>
        private readonly IPub _viewOpener;
        /// <summary>
        /// Private object created once per opener; its identity is passed as the entityContext of
        /// the clearing model.
        /// </summary>
        private readonly object _selfSendContent = new object();

        public InteractiveHyperlinkOpener(PubSub pubSub)
        {
            _viewOpener = pubSub;
            
            App.database.OnAppStatusChanged += status =>
            {
                if (status == GameStatus.AtHome)
                {
                    _viewOpener.Publish(new Components.InteractiveProp.Scripts.InteractiveSendView.Model
                    {
                        clear = true,
                        entityContext = _selfSendContent,
                        effectShow = new EffectShowHyperlink
                        {
                            PositionHyperlink = new PositionHyperlink
                            {
                                PosType = PositionHyperlink.PositionType.Fly
                            }
                        }
                    });
                }
            };
        }
        
        public override async Task<InteractiveSenderHyperlink> OpenAsync(InteractiveSenderHyperlink hyperlink)
        {
            // A non-empty To takes precedence over every other field: the request goes to that
            // user and no local effect plays.
            if (!string.IsNullOrEmpty(hyperlink.To))
            {
                ServerEventHandlerComm.GlobalScene.InteractiveCtrler.UploadInteractiveRequest(hyperlink, hyperlink.To);
                return hyperlink;
            }

            // With no target, the fly effect plays only when the app is not at home. At home, or
            // with any other position type, nothing happens and the hyperlink is returned as is.
            if (App.database.CurrentGameStatus != GameStatus.AtHome)
            {
                if (hyperlink.PositionHyperlink?.PosType == PositionHyperlink.PositionType.Fly)
                {
                    ServerEventHandlerComm.GlobalScene.InteractiveCtrler.FlyDesktopEffect(hyperlink);
                    return hyperlink;
                }
            }
            
            await Task.CompletedTask;
            return hyperlink;
        }
    }
}
