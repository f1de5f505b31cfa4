/*
 * Holds a static, reassignable event name string for mini-game tasks.
 */
namespace Components.TaskList {
    public static class TaskEventName {
        public static string MiniGames = "app.mini-games-duiju-task";
    }
}
