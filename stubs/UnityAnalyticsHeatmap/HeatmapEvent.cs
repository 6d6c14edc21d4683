// Stands in for the Unity Analytics heatmap plug-in (analytics service): events are recorded and
// logged, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace UnityAnalyticsHeatmap
{
    public static class HeatmapEvent
    {
        public class Sent
        {
            public string EventName;
            public Vector3 Position;
            public float Time;
        }

        public static readonly List<Sent> Events = new List<Sent>();

        public static void Send(string eventName, Vector3 position, float time)
        {
            Events.Add(new Sent { EventName = eventName, Position = position, Time = time });
            Debug.Log("Heatmap: " + eventName + " " + position + " at " + time);
        }
    }
}
