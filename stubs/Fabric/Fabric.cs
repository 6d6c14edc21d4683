// Stands in for Fabric (audio middleware): events are recorded and logged, no sound is played.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound,
        SetVolume,
        SetPitch
    }

    public class InitialiseParameter<T>
    {
        public T Value;
    }

    /// <summary>
    /// Values a sound starts with.
    /// </summary>
    public class InitialiseParameters
    {
        public InitialiseParameter<float> _volume = new InitialiseParameter<float>();
    }

    /// <summary>
    /// One posted event, as a test reads it back.
    /// </summary>
    public class PostedEvent
    {
        public string EventName;
        public EventAction Action;
        public GameObject Source;
    }

    public class EventManager
    {
        static EventManager _instance;

        public static EventManager Instance
        {
            get { return _instance ?? (_instance = new EventManager()); }
        }

        /// <summary>
        /// Every posted event, oldest first.
        /// </summary>
        public readonly List<PostedEvent> Posted = new List<PostedEvent>();

        /// <summary>
        /// The last value set per "eventName/parameterName".
        /// </summary>
        public readonly Dictionary<string, float> ParameterValues = new Dictionary<string, float>();

        public void PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
        {
            PostEvent(eventName, eventAction, null, parentGameObject, null);
        }

        public void PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            PostEvent(eventName, eventAction, parameter, parentGameObject, null);
        }

        public void PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject, InitialiseParameters initialiseParameters)
        {
            Posted.Add(new PostedEvent { EventName = eventName, Action = eventAction, Source = parentGameObject });
            Debug.Log("Fabric: " + eventAction + " " + eventName + (parameter != null ? " " + parameter : ""));
        }

        public void SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
        {
            ParameterValues[eventName + "/" + parameterName] = value;
        }
    }
}
