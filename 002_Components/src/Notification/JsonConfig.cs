using System;

namespace Notification
{
    /// <summary>A local notification the home config asks for: its title and text, and when (hour and minute, daily).</summary>
    [Serializable]
    public class JsonConfig
    {
        public string title;
        public string content;
        public int hour;
        public int minute;
    }
}
