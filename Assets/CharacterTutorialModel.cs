/*
 * Timing and threshold settings for tutorial prompts, with defaults here and presets for each
 * input in the subclasses.
 */
using UnityEngine;

public class CharacterTutorialModel : ICharacterTutorialModel
{
	public CharacterTutorialModel()
	{
		Timeout = 2;
		UsageMultiplier = 1.004f;
		UsageCountToDisable = 100;
		InputMagnitudeReq = 0.5f;
	}
	
	public float Timeout { get; internal set; }
	public float UsageMultiplier { get; internal set; }
	public int UsageCountToDisable { get; internal set; }
	public float InputMagnitudeReq { get; internal set; }
}

public class LeftStickCharacterTutorialModel : CharacterTutorialModel
{
	/// <summary>
	/// The base constructor runs first, so these assignments replace its defaults.
	/// </summary>
	public LeftStickCharacterTutorialModel()
	{
		Timeout = 3f;
		UsageMultiplier = 1.004f;
		UsageCountToDisable = 200;
		InputMagnitudeReq = 0.5f;
	}
}

public class RightStickCharacterTutorialModel : CharacterTutorialModel
{
	public RightStickCharacterTutorialModel()
	{
		Timeout = 3.5f;
		UsageMultiplier = 1.004f;
		UsageCountToDisable = 200;
		InputMagnitudeReq = 0.3f;
	}
}

public class BumperCharacterTutorialModel : CharacterTutorialModel
{
	public BumperCharacterTutorialModel()
	{
		// With Timeout 0, the axis idle threshold is 0 whatever the usage count. A disable count
		// of 0 is exceeded by the first counted input.
		Timeout = 0f;
		UsageMultiplier = 0;
		UsageCountToDisable = 0;
		InputMagnitudeReq = 2;
	}
}
