using Fabric;
using UnityEngine;

/// <summary>
/// The game-wide audio entry point, posting every call as a Fabric event. Calls without an object
/// post with a null parent, so Fabric plays them unpositioned.
/// </summary>
public class FabricAudioManager : IAudioManager
{
    public void PlaySound(string sound)
    {
        PlaySoundPositional(sound, null);
    }

    public void PlaySoundPositional(string sound, GameObject obj)
    {
        EventManager.Instance.PostEvent(sound, EventAction.PlaySound, obj);
    }

    public void PlaySoundParameters(string sound, GameObject obj, InitialiseParameters parameters)
    {
        EventManager.Instance.PostEvent(sound, EventAction.PlaySound, null, obj, parameters);
    }

    public void StopSound(string sound)
    {
        StopSoundPositional(sound, null);
    }

    public void StopSoundPositional(string sound, GameObject obj)
    {
        EventManager.Instance.PostEvent(sound, EventAction.StopSound, obj);
    }

    public void SetPitch(string sound, float pitch, GameObject obj)
    {
        EventManager.Instance.PostEvent(sound, EventAction.SetPitch, pitch, obj);
    }

    public void SetVolume(string sound, float volume, GameObject obj)
    {
        EventManager.Instance.PostEvent(sound, EventAction.SetVolume, volume, obj);
    }

    public void UpdateParameter(string eventName, string parameterName, float value, GameObject parentGameObject = null)
    {
        EventManager.Instance.SetParameter(eventName, parameterName, value, parentGameObject);
    }
}
