using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Sets the exposed parameters of the game's audio mixer; volumes arrive linear, 0 to 1, and are
/// set in decibels.
/// </summary>
public class AudioMixerControllerMB : MonoBehaviour, IAudioMixerController
{
    private const float MinDecibels = -80f;

    [SerializeField] private AudioMixer _mixer;
    [SerializeField] private string _masterVolumeParameter = "MasterVolume";
    [SerializeField] private string _musicVolumeParameter = "MusicVolume";
    [SerializeField] private string _sfxVolumeParameter = "SfxVolume";
    [SerializeField] private string _uiVolumeParameter = "UiVolume";
    [SerializeField] private string _weaponsPitchParameter = "WeaponsPitch";

    public void SetVolumeMaster(float value)
    {
        _mixer.SetFloat(_masterVolumeParameter, ToDecibels(value));
    }

    public void SetVolumeMusic(float value)
    {
        _mixer.SetFloat(_musicVolumeParameter, ToDecibels(value));
    }

    public void SetVolumeSfx(float value)
    {
        _mixer.SetFloat(_sfxVolumeParameter, ToDecibels(value));
    }

    public void SetVolumeUi(float value)
    {
        _mixer.SetFloat(_uiVolumeParameter, ToDecibels(value));
    }

    public void SetPitchWeapons(float value)
    {
        _mixer.SetFloat(_weaponsPitchParameter, value);
    }

    /// <summary>
    /// 1 gives 0 dB and 0.5 about -6 dB; 0 gives the mixer's floor of -80 dB.
    /// </summary>
    private static float ToDecibels(float value)
    {
        return value > 0f ? Mathf.Max(20f * Mathf.Log10(value), MinDecibels) : MinDecibels;
    }
}
