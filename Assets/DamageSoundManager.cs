/*
 * Keeps a list of hit sounds still within their four-second life, and each new sound ducks every
 * other listed one, so the newest hit is the one heard.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class DamageSoundManager
{
    private readonly IWeaponAudio _weaponAudio;
    private DamageSoundController _soundController;

    private readonly List<DamageSoundController> _soundControllers = new List<DamageSoundController>();

	public DamageSoundManager(IWeaponAudio weaponAudio)
    {
        _weaponAudio = weaponAudio;
	}

    public void PlaySound(string soundString, float volume, Vector3 position, GameObject parentGameObject)
    {
        _soundController = new DamageSoundController(_weaponAudio);
        _soundController.PlaySound(soundString, volume, position, parentGameObject);
        // Subscribing after playing is enough, because the end event only arrives after the
        // four-second wait.
        _soundController.WhenSoundEnded.Subscribe(HandleSoundEnded);

        _soundControllers.Add(_soundController);

        for (int i = 0; i < _soundControllers.Count; i++)
        {
            if (_soundControllers[i] != _soundController)
            {
                _soundControllers[i].Duck();
            }
        }
    }

    /// <summary>
    /// Removing ended controllers keeps the list to live sounds, so they are not ducked again.
    /// </summary>
    void HandleSoundEnded(DamageSoundController value)
    {
        _soundControllers.Remove(value);
    }
}
