/// <summary>
/// Material heat levels: normal, hot and fire; IWeaponController streams these.
/// </summary>
public enum MaterialTemperatureState {
    Normal,
    Hot,
    Fire
}
