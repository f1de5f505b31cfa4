/// <summary>
/// Loads the core perform namespace by running its load steps in a fixed order.
/// </summary>
public static class Startup
{
	public static void Initialize()
	{
		a.perform_expr_0.Run();
		a.perform.core_expr_0.Run();
		a.perform.core_expr_1.Run();
		a.perform.core_expr_2.Run();
		a.perform.core_expr_3.Run();
		a.perform.core_expr_4.eval();
		a.perform.core_expr_5.eval();
	}
}
