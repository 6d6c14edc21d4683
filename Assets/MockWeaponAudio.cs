/*
 * Implements the same audio interfaces as WeaponAudio, but every method body is empty, so any
 * caller can post sounds through it and nothing is played, stopped or changed.
 */
using Fabric;
using UnityEngine;

public class MockWeaponAudio : IAudioController, IWeaponAudio {
    public void WeaponCollect(GameObject source) {
    }

    public void PlaySoundPositional(string soundString, GameObject source) {
    }

    public void PlaySoundPositional(string soundString, GameObject source, float volume) {
    }

    public void SetVolume(string soundString, float volume, GameObject source) {
    }

    public void SetPitch(string soundString, float pitch, GameObject source) {
    }

    public void StopSoundPositional(string soundString, GameObject source) {
    }

    public void UpdateParameter(string soundString, string parameter, float value, GameObject source) {
    }
}
