/// <summary>
/// Evaluates the basic-sse namespace's top-level forms in order. The namespace must be entered
/// first, and basic_sse_expr_0 must create the MultiFn before later forms cast its root and add
/// methods.
/// </summary>
public static class SyncSourceBootstrap
{
  public static void Initialize()
  {
    a.integrated_client_expr_26.eval();
    a.data_sync.sync_source.basic_sse_expr_0.eval();
    a.data_sync.sync_source.basic_sse_expr_1.eval();
    a.data_sync.sync_source.basic_sse_expr_2.eval();
    a.data_sync.sync_source.basic_sse_expr_3.eval();
    a.data_sync.sync_source.basic_sse_expr_4.eval();
    a.data_sync.sync_source.basic_sse_expr_5.eval();
    a.data_sync.sync_source.basic_sse_expr_6.eval();
    a.data_sync.sync_source.basic_sse_expr_7.eval();
  }
}
