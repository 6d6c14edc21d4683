/*
 * Audio controller that adds a weapon-collect sound played from a source object.
 */
using UnityEngine;

public interface IWeaponAudio : IAudioController {
    void WeaponCollect(GameObject source);
}
