// Stand-in for the GameAnalytics SDK: the events go to the Unity log and nowhere outside.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>An event named by its parts separated by ':'.</summary>
        public static void NewDesignEvent(string eventName) => Debug.Log("analytics: " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => Debug.Log($"analytics: {eventName} = {eventValue}");
    }
}
