/// <summary>
/// Modes a usable item reports: idle, picking up, released or in use.
/// </summary>
public enum ItemMode {
    Idle,
    PickingUp,
    Released,
    InUse,
}
