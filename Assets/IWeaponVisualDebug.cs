/// <summary>
/// Debug visuals for a weapon: damage and slide display switches, can-damage and slide events,
/// weapon binding and teardown.
/// </summary>
public interface IWeaponVisualDebug {
    void DebugEnabledDamage(bool value);
    void DebugEnabledSlide(bool value);
    void HandleCanDamageCheck(bool value);
    void HandleCanDamage(bool value);
    void HandleSlideGiven();
    void HandleSlideEnd();
    void SetWeapon(IWeaponController weapon);
    void MyDestroy();
}
