/// <summary>
/// Graphics quality presets from low to ultra, plus none and custom.
/// </summary>
public enum QualitySettingOption {
    None,
    Low,
    Med,
    High,
    Ultra,
    Custom,

}
