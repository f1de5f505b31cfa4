/*
 * Forwards a real-time communication hyperlink by publishing it wrapped in an RtcHyperlinkTopic,
 * so all handling is left to subscribers of that topic.
 */
using System.Threading.Tasks;
using Components.Topic.HyperlinkTopics;
using Nornerio.Bamboo.PubSub;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.HyperlinkOpeners
{
    public class RealTimeCommunicationHyperlinkOpener: AHyperlinkOpener<RealTimeCommunicationHyperlink>
    {
        private readonly IPub _topicPublisher;
        
        public RealTimeCommunicationHyperlinkOpener(IPub topicPublisher)
        {
            _topicPublisher = topicPublisher;
        }
        
        public override Task<RealTimeCommunicationHyperlink> OpenAsync(RealTimeCommunicationHyperlink hyperlink)
        {
            _topicPublisher.Publish(new RtcHyperlinkTopic { Hyperlink = hyperlink });
            // The caller gets the hyperlink back without waiting for the task that Publish
            // returns.
            return Task.FromResult(hyperlink);
        }
    }
}
