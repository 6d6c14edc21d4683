// Stands in for the Unity Analytics heatmap plug-in (analytics service): events are logged, nothing
// is sent.
using UnityEngine;

namespace UnityAnalyticsHeatmap
{
    public static class HeatmapEvent
    {
        public static void Send(string eventName, Vector3 position, float time)
        {
            Debug.Log("Heatmap: " + eventName + " " + position + " at " + time);
        }
    }
}
