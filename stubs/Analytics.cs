// Stand-ins for the analytics services (the GameAnalytics SDK and the project's CustomAnalytics
// plug-in): not their code. No service is reached; each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() { Debug.Log("analytics: initialized"); }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression)
        {
            Debug.Log("analytics: " + status + " " + progression);
        }
    }
}

public static class CustomAnalytics
{
    public static void logLevelCompleted(string eventName, string value) { Debug.Log("analytics: " + eventName + value); }
}
