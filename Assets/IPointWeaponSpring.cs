/*
 * Spring that points a held weapon: UpdateSpringSettings tunes it, PointWeaponCalc runs it against
 * a held pivot and owner transform for one or two hands, and PointWeaponCancel stops it. Pickup,
 * release, axis input and action input feed it.
 */
using UnityEngine;

public interface IPointWeaponSpring {
    void UpdateSpringSettings(Vector3 offset, float strength, float damper);
	void PointWeaponCalc(Transform heldPivot, Transform ownerTransform, bool twoHanded);
	void PointWeaponCancel();
    void HandleWeaponPickedup();
    void HandleWeaponReleased();
    void AxisInput(Vector2 value);
    void ActionInput(float value);
    void ActionInput(float value, float value2);
    void DebugVisualsEnabled(bool value);
    void Destroy();
}
