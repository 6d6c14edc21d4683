// Stands in for the Unity engine: the analytics and crash-reporting services. Analytics events are kept in a list and
// logged; nothing is sent anywhere.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Every custom event so far, in order, each with a copy of its data as it was when sent.
        /// </summary>
        internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> SentEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = new Dictionary<string, object>(eventData);
            SentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            var fields = new List<string>();
            foreach (var pair in data) fields.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", fields));
        }
    }
}

namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        /// <summary>
        /// Does nothing: there is no crash-report service.
        /// </summary>
        public static void Init(string appID, string revisionID, string crashReporterTitle)
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
