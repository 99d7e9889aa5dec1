// Stand-in for the Prime31 analytics and sign-in plug-ins (Prime31.FlurryAnalytics,
// Prime31.PlayGameServices, Prime31.Utils): a plain replacement with no service behind it; every
// event, score and achievement is printed to standard output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static void setContinueSessionMillis(long milliseconds) { }
        public static void startSession(string apiKey, bool enableCrashReporting) => Debug.Log("[analytics] session started");
        public static void logEvent(string eventName, bool isTimed = false) => Debug.Log("[analytics] " + eventName);
        public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) =>
            Debug.Log("[analytics] " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    public static class PlayGameServices
    {
        /// <summary>Sign-in always succeeds here; a test may set it back to false.</summary>
        public static bool signedIn;

        public static void authenticate()
        {
            signedIn = true;
            Debug.Log("[games] signed in");
        }
        public static bool isSignedIn() => signedIn;
        public static void showAchievements() => Debug.Log("[games] achievements shown");
        public static void showLeaderboards() => Debug.Log("[games] leaderboards shown");
        public static void submitScore(string leaderboardId, long score) => Debug.Log("[games] score " + score + " submitted to " + leaderboardId);
        public static void unlockAchievement(string achievementId, bool showsCompletionNotification) => Debug.Log("[games] achievement unlocked: " + achievementId);
    }

    public static class Utils
    {
        public static void logObject(object obj) =>
            Debug.Log(obj is IEnumerable list && !(obj is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : obj);
    }
}
