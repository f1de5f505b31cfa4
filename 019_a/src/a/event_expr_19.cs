/*
 * Defines an eval entry point whose body does nothing when called.
 */
namespace a
{
    public static class event_expr_19
    {
        public static void eval()
        {
        }
    }
}
