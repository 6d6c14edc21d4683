/*
 * Declares five interfaces for audio: a wind-sound setter with a stop call, per-object sound
 * control, a manager that adds global play and stop plus parameterised playback, and a mixer with
 * four volume channels and weapon pitch. Every sound is named by a string, and positional calls
 * also take the GameObject the sound belongs to. Nothing here fixes value ranges or the order of
 * calls.
 */
using Fabric;

public interface IAirSoundController
{
    void SetWindEvent(string sound);

    void Stop();
}

public interface IAudioController
{
    void PlaySoundPositional(string soundString, UnityEngine.GameObject source);

    /// <summary>
    /// Overload that adds a volume at start; the two-argument form leaves the volume choice to the
    /// implementer.
    /// </summary>
    void PlaySoundPositional(string soundString, UnityEngine.GameObject source, float volume);

    void StopSoundPositional(string soundString, UnityEngine.GameObject source);

    void SetVolume(string soundString, float volume, UnityEngine.GameObject source);

    void SetPitch(string soundString, float pitch, UnityEngine.GameObject source);

    void UpdateParameter(string soundString, string parameter, float value, UnityEngine.GameObject source);
}

public interface IAudioManager
{
    void PlaySound(string sound);

    void PlaySoundPositional(string sound, UnityEngine.GameObject obj);

    /// <summary>
    /// Same as the positional play, with an InitialiseParameters object for the event's starting
    /// settings.
    /// </summary>
    void PlaySoundParameters(string sound, UnityEngine.GameObject obj, InitialiseParameters parameters);

    void StopSound(string sound);

    void StopSoundPositional(string sound, UnityEngine.GameObject obj);

    void SetPitch(string sound, float pitch, UnityEngine.GameObject obj);

    void SetVolume(string sound, float volume, UnityEngine.GameObject obj);

    /// <summary>
    /// Only member where the GameObject is optional; it defaults to null, so callers may omit it.
    /// </summary>
    void UpdateParameter(string eventName, string parameterName, float value, UnityEngine.GameObject parentGameObject = null);
}

/// <summary>
/// All five setters take a bare float; the accepted range is left to the implementation.
/// </summary>
public interface IAudioMixerController
{
    void SetVolumeMaster(float value);
    void SetVolumeMusic(float value);
    void SetVolumeSfx(float value);
    void SetVolumeUi(float value);
    void SetPitchWeapons(float value);
}
