/// <summary>
/// Runs thirteen eval calls in a fixed sequence: effect_expr_1 first, then request_expr_0 through
/// request_expr_11 in numeric order. Nothing catches errors, so an exception from one call stops
/// every call after it.
/// </summary>
public static class EffectBootstrap
{
    public static void Initialize()
    {
        a.data_sync.effect_expr_1.eval();
        a.data_sync.effect.request_expr_0.eval();
        a.data_sync.effect.request_expr_1.eval();
        a.data_sync.effect.request_expr_2.eval();
        a.data_sync.effect.request_expr_3.eval();
        a.data_sync.effect.request_expr_4.eval();
        a.data_sync.effect.request_expr_5.eval();
        a.data_sync.effect.request_expr_6.eval();
        a.data_sync.effect.request_expr_7.eval();
        a.data_sync.effect.request_expr_8.eval();
        a.data_sync.effect.request_expr_9.eval();
        a.data_sync.effect.request_expr_10.eval();
        a.data_sync.effect.request_expr_11.eval();
    }
}
