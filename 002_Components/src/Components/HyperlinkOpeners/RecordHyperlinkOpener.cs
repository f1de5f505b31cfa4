/*
 * Opens a game-record hyperlink in two steps. Prepare picks the record: it downloads one by record
 * code, takes the current user's last temporary record, or falls back to a default value.
 * HandleAction then applies the hyperlink's action to that record. The actions show a text view,
 * play, delete, mark or unmark, or upload the record. Every remote call is awaited except the
 * server-side removal, which is started with ForceRun.
 */
using System.Threading.Tasks;
using Components.GameRecord;
using Components.HomeScene;
using Components.Prop;
using Components.QuerySystem;
using Components.Topic;
using GameBase.Http;
using Home;
using Nornerio.Bamboo.PubSub;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using UniRx;

namespace Components.HyperlinkOpeners
{
    public class RecordHyperlinkOpener : AHyperlinkOpener<RecordHyperlink>
    {
        private GameRecordCtrler _gameRecordCtrler;
        private IPub _viewOpener;
        
        public RecordHyperlinkOpener(GameRecordCtrler gameRecordCtrler, IPub viewOpener)
        {
            _gameRecordCtrler = gameRecordCtrler;
            _viewOpener = viewOpener;
        }

        public override Task<RecordHyperlink> OpenAsync(RecordHyperlink hyperlink)
        {
            return OpenInternal(hyperlink);
        }

        private async Task<RecordHyperlink> OpenInternal(RecordHyperlink hyperlink)
        {
            var record = await Prepare(hyperlink);
                
            await HandleAction(hyperlink, record);

            return hyperlink;
        }

        private async Task<GameRecordHeader> Prepare(RecordHyperlink hyperlink)
        {
            // A Last target downloads even when the record code is null. Any non-null code
            // downloads whatever the target is, so it takes precedence over Temp.
            if (hyperlink.target == RecordHyperlink.Target.Last || hyperlink.recordCode != null)
            {
                return await _gameRecordCtrler.DownloadRecord(hyperlink.recordCode).ToTask();
            }

            if (hyperlink.target == RecordHyperlink.Target.Temp)
            {
                return GameRecordHelper.GetLastTempRecord(App.database.CurrentUsername);
            }

            // Every other case yields the default GameRecordHeader, and HandleAction receives that
            // value.
            return default;
        }

        private Task HandleAction(RecordHyperlink hyperlink, GameRecordHeader record)
        {
            switch (hyperlink.action)
            {
                case RecordHyperlink.Action.Redeem:
                    // Redeem publishes the text view only when the record has an ID. Otherwise it
                    // breaks out and returns a completed task.
                    if (record.ID != null)
                    {
                        return _viewOpener.Publish(new TextHyperlinkView.Model("精彩牌局已收藏到录像的", "观看别人牌局"));
                    }
                    break;

                case RecordHyperlink.Action.View:
                    _gameRecordCtrler.TryPlayRecord(record, false);
                    break;

                case RecordHyperlink.Action.Delete:
                    // The server copy is removed only for a non-empty ID, but the local copy is
                    // deleted in every case.
                    if (record.ID != null && record.ID.Length > 0)
                    {
                        GameRecordComm.RemoveRecord(record.ID).ForceRun();
                    }
                    GameRecordHelper.DeleteRecord(record);
                    break;

                case RecordHyperlink.Action.Mark:
                    return MarkRecord(record.ID, true, hyperlink.label);
                
                case RecordHyperlink.Action.UnMark:
                    return MarkRecord(record.ID, false, hyperlink.label);

                case RecordHyperlink.Action.Collect:
                    return GameRecordComm.UploadRecord(record).ToTask();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Shared by Mark and UnMark. A null or empty ID skips the server call and returns a
        /// completed task.
        /// </summary>
        private Task MarkRecord(string recordId, bool mark, string label)
        {
            if (recordId != null && recordId.Length > 0)
            {
                return GameRecordComm.MarkRecord(recordId, mark, label).ToTask();
            }

            return Task.CompletedTask;
        }
    }
}
