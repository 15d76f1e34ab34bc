// Stand-ins for services that are not rebuilt: Unity Analytics, Unity Ads and the platform's
// achievements (Social). Each prints what it is asked and keeps it in a public static list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData ?? new Dictionary<string, object>()));
            events.Add((customEventName, eventData));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;

        public static void Show()
        {
            Debug.Log("Ads: an ad is shown");
            shown++;
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly List<(string id, double progress)> reported = new List<(string, double)>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Achievement: " + achievementID + " " + progress + "%");
            reported.Add((achievementID, progress));
            callback(true);
        }
    }
}
