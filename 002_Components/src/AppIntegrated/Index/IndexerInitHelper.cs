/*
 * Loads the resource-index text asset through Addressables and reads its text. It then parses that
 * text on a thread-pool task, which dispatches an inner-index->db event carrying the parsed index.
 */
using System;
using System.Threading.Tasks;
using static App;
using Components.Extend;
using Nornerio.ClojureTool;
using UnityEngine.AddressableAssets;

namespace AppIntegrated.Index
{
  public static class IndexerInitHelper
  {
    internal static async Task InitIndexer()
    {
      var indexHandle = Addressables.LoadAssetAsync<UnityEngine.TextAsset>("resource-index");
      var indexAsset = await indexHandle.Task;
      var indexContent = indexAsset.text;
      // The task is not awaited, so InitIndexer returns and releases the handle while parsing may
      // still be running.
      Task.Run(() =>
      {
        var idx = Clj.Read(indexContent);
        if (idx == null)
        {
          // A null parse result is logged, and the event is still dispatched with a null index.
          DebugWrapper.LogException(new Exception($"资源索引数据缺失, indexContentLength: {indexContent.Length}"));
        }
        CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("event-id", "inner-index->db"),
          Clj.Keyword("inner-index"), idx));
      }).Ignore("InitIndexer");
      Addressables.Release(indexHandle);
    }
  }
}
