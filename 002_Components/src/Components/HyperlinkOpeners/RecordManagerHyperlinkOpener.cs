/*
 * Shows or hides the game-record manage view for a record-manager hyperlink. Close hides the view.
 * Every other view id is mapped by Parse to a record tab type, and an error is logged when no
 * mapping exists. The hyperlink is returned at once in a completed task.
 */
using System.Threading.Tasks;
using Components.HomeScene;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.HyperlinkOpeners
{
    public class RecordManagerHyperlinkOpener : AHyperlinkOpener<RecordManagerHyperlink>
    {
        private readonly GameRecordCtrler _ctrl;

        public RecordManagerHyperlinkOpener(GameRecordCtrler ctrl)
        {
            _ctrl = ctrl;
        }

        public override Task<RecordManagerHyperlink> OpenAsync(RecordManagerHyperlink hyperlink)
        {
            if (hyperlink.viewId == RecordManagerHyperlink.ViewId.Close)
            {
                _ctrl.HideGameRecordManageView();
            }
            else
            {
                // The property pattern matches only a non-null result and binds the unwrapped
                // value to type.
                if (Parse(hyperlink.viewId) is {} type)
                    _ctrl.ShowGameRecordManageView(type);
                else
                    DebugWrapper.LogError($"unknown viewId: {hyperlink.viewId}");
            }
            
            return Task.FromResult(hyperlink);
        }

        /// <summary>
        /// Tab_CollectRecord and Tab_PlayRecord both map to NotCollected. Any other id returns
        /// null, which makes the caller log an error.
        /// </summary>
        Home.GameRecordManageView.GameRecordType? Parse(RecordManagerHyperlink.ViewId viewId)
        {
            switch (viewId)
            {
                case RecordManagerHyperlink.ViewId.Tab_CollectRecord:
                    return Home.GameRecordManageView.GameRecordType.NotCollected;
                
                case RecordManagerHyperlink.ViewId.Tab_LocalCollected:
                    return Home.GameRecordManageView.GameRecordType.Collected;
                
                case RecordManagerHyperlink.ViewId.Tab_PlayerShare:
                    return Home.GameRecordManageView.GameRecordType.PlayerShare;

                case RecordManagerHyperlink.ViewId.Tab_PlayRecord:
                    return Home.GameRecordManageView.GameRecordType.NotCollected;
                
                default:
                    return null;
            }
        }
    }
}
