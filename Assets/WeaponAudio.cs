/*
 * Plays, stops and adjusts sounds by posting named events to the Fabric EventManager singleton,
 * always with the source GameObject as the sound's position.
 */
using Fabric;
using UnityEngine;

public class WeaponAudio : IAudioController, IWeaponAudio {
    public void WeaponCollect(GameObject source) {
        // Uses a fixed event name, unlike the other methods, which take it from the caller.
        EventManager.Instance.PostEvent("WeaponCollect", EventAction.PlaySound, source);
    }

    public void PlaySoundPositional(string soundString, GameObject source) {
        EventManager.Instance.PostEvent(soundString, EventAction.PlaySound, source);
    }

    public void PlaySoundPositional(string soundString, GameObject source, float volume) {
        // The volume reaches the event through initial parameters rather than a separate SetVolume
        // call.
        InitialiseParameters properties = new InitialiseParameters();
        properties._volume.Value = volume;

        EventManager.Instance.PostEvent(soundString, EventAction.PlaySound, 1000f, source, properties);
    }

    public void SetVolume(string soundString, float volume, GameObject source) {
        EventManager.Instance.PostEvent(soundString, EventAction.SetVolume, volume, source);
    }

    public void SetPitch(string soundString, float pitch, GameObject source) {
        EventManager.Instance.PostEvent(soundString, EventAction.SetPitch, pitch, source);
    }

    public void StopSoundPositional(string soundString, GameObject source) {
        EventManager.Instance.PostEvent(soundString, EventAction.StopSound, source);
    }

    /// <summary>
    /// Changes a named parameter of an event already tied to the source, not a new sound.
    /// </summary>
    public void UpdateParameter(string soundString, string parameter, float value, GameObject source) {
        EventManager.Instance.SetParameter(soundString, parameter, value, source);
    }
}
