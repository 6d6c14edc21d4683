/*
 * Usable item that can deal and take damage: it streams received damage and kill-streak
 * temperature states, reports whether it can damage, names its weapon and material sounds, and has
 * blade-collision, velocity-revert and debug switches.
 */
using UniRx;
using UnityEngine;


public interface IWeaponController : IActionReceiverItem, IObjectController, IMaterialVisualUser, IUsableItemController {
    IObservable<IDamageInfo> WhenDamageReceived { get; }
    IObservable<MaterialTemperatureState> WhenKillStreakStateSet { get; }

    bool CanDamage { get; }
    string SoundWeapon { get; }
    string SoundMaterial { get; }

    void IgnoreBladeCollisions(Collider other, bool setting);
    void RevertVelocity();
    void DebugEnabledDamage(bool value);
    void DebugEnabledSlide(bool value);
}
