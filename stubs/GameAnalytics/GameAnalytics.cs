// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK: GameAnalytics, GAProgressionStatus): written from the game's
// callers. An event is written to the console as one line instead of being sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Debug.Log("[analytics] " + progressionStatus + " " + progression01 + " " + score);
        }
    }
}
