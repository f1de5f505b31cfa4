/*
 * Responds to an interactive request by uploading an InteractiveRespond action. Its payload is
 * five EDN keyword/value pairs built from the hyperlink: the owner's user name as event/to, the
 * interactive and respond types as keywords made from their bind names, and the duration and
 * interval as integers.
 */
using System;
using System.Threading.Tasks;
using Components.GameRecord;
using Components.ServerEvent;
using static Components.ServerEvent.Keyword;
using Home;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;

namespace Components.HyperlinkOpeners
{
    public class InteractiveResponseHyperlinkOpener: AHyperlinkOpener<InteractiveResponseHyperlink>, IHyperlink
    {
        public override Task<InteractiveResponseHyperlink> OpenAsync(InteractiveResponseHyperlink hyperlink)
        {
            // The interactive type's bind name is sent twice: once as a plain argument and again
            // as the interactive/type keyword value.
            ClientSendEventComm.UploadAction(Components.ServerEvent.Keyword.Action.InteractiveRespond, hyperlink.InteractiveType.GetBindName(), null,
                new Tuple<Robertluo.Edn, Robertluo.Edn>(EdnHelper.ParseKw("event/to"), hyperlink.Owner.userName.ToEString()),
                new Tuple<Robertluo.Edn, Robertluo.Edn>(EdnHelper.ParseKw("interactive/type"), EdnHelper.ParseKw(hyperlink.InteractiveType.GetBindName())),
                new Tuple<Robertluo.Edn, Robertluo.Edn>(EdnHelper.ParseKw("respond/type"), EdnHelper.ParseKw(hyperlink.RespondType.GetBindName())),
                new Tuple<Robertluo.Edn, Robertluo.Edn>(EdnHelper.ParseKw("interactive/duration"), Robertluo.Edn.NewEInteger(hyperlink.Duration)),
                new Tuple<Robertluo.Edn, Robertluo.Edn>(EdnHelper.ParseKw("effect-show/interval"), Robertluo.Edn.NewEInteger(hyperlink.Interval)));

            // The upload is not awaited; the hyperlink is returned at once in an already completed
            // task.
            return Task.FromResult(hyperlink);
        }
    }
}
