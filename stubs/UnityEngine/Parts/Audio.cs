// Stands in for the Unity engine: audio sources and the audio mixer. Nothing is heard; they keep their values, and Play and Stop set isPlaying.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Keeps the values set on its exposed parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> _parameters = new System.Collections.Generic.Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _parameters.TryGetValue(name, out value);
        }
    }
}
