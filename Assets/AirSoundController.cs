using UnityEngine;

/// <summary>
/// Plays one looping wind event on the listener's object, stopping the previous one when the
/// event changes.
/// </summary>
public class AirSoundController : IAirSoundController
{
    private readonly IAudioManager _audio;
    private readonly GameObject _listener;
    private string _current;

    public AirSoundController(IAudioManager audio, Transform listener)
    {
        _audio = audio;
        _listener = listener.gameObject;
    }

    public void SetWindEvent(string sound)
    {
        Stop();
        _current = sound;
        _audio.PlaySoundPositional(_current, _listener);
    }

    public void Stop()
    {
        if (_current != null)
        {
            _audio.StopSoundPositional(_current, _listener);
            _current = null;
        }
    }
}
