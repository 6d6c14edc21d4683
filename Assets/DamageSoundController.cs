/*
 * Plays one positional hit sound on a temporary child object, then after a fixed four seconds
 * announces the end through WhenSoundEnded and destroys that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UniRx;

public class DamageSoundController
{
    private readonly ISubject<DamageSoundController> _whenSoundEnded = new Subject<DamageSoundController>();
    public IObservable<DamageSoundController> WhenSoundEnded { get { return _whenSoundEnded; } }

    private GameObject _soundObject;

    private string _soundString;
    private float _volume;

    private readonly IWeaponAudio _weaponAudio;

    public DamageSoundController(IWeaponAudio weaponAudio)
    {
        _weaponAudio = weaponAudio;
    }

    public void PlaySound(string soundString, float volume, Vector3 position, GameObject parentGameObject)
    {
        _volume = volume;
        // The object is named after the volume, such as "Sound 0.5", and placed at the contact
        // point under the given parent so that the sound follows it.
        _soundObject = new GameObject("Sound " + _volume);
        _soundObject.transform.position = position;
        _soundObject.transform.parent = parentGameObject.transform;

        _soundString = soundString;
        _weaponAudio.PlaySoundPositional(_soundString, _soundObject, _volume);

        // The Expire enumerator is handed to Task; the object's four-second life does not depend
        // on how long the sound actually lasts.
        new Task(Expire(4f), true);
    }

    private IEnumerator Expire(float time)
    {
        yield return new WaitForSeconds(time);
        // The end is announced before the object is destroyed, so DamageSoundManager drops this
        // controller in the same step.
        _whenSoundEnded.OnNext(this);
        Object.Destroy(_soundObject);
    }

    /// <summary>
    /// Stops this controller's sound early; its object is still destroyed at the usual time.
    /// </summary>
    public void Duck()
    {
        _weaponAudio.StopSoundPositional(_soundString, _soundObject);
    }
}
