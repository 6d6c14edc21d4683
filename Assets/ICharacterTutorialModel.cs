/// <summary>
/// Holds tutorial tuning values: a timeout, a usage multiplier, a usage count to disable and a
/// required input magnitude.
/// </summary>
public interface ICharacterTutorialModel {
	float Timeout { get; }
	float UsageMultiplier { get; }
	int UsageCountToDisable { get; }
	float InputMagnitudeReq { get; }
}
