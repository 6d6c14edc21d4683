/*
 * Extends the base level view references with the pieces of a capture-the-flag scene. These are
 * the flag and its weapon view, the spawn and delivery bases, camera points, the central torches,
 * two progress displays, win times and rule switches.
 */
using UnityEngine;


public interface ICaptureTheFlagLevelViewRef : IBaseLevelViewRef {
	IFlagController Flag{ get; }
	IWeaponViewRef FlagWeaponView{ get; }
	Transform FlagPov{ get; }
	IFlagBaseController FlagSpawn{ get; }
	IFlagBaseController FlagDelivery{ get; }
	Transform ScoreCameraPov{ get; }
	ITorchColour[] CentralColorTorches{ get; }
	IProgressDisplayController ProgressAttacking{ get; }
	IProgressDisplayController ProgressDefending{ get; }
	/// <summary>
	/// The attacking side and the defending side each have their own win time and their own
	/// progress display.
	/// </summary>
	float WinTimeAttacking { get; }
	float WinTimeDefending { get; }
	/// <summary>
	/// These six bools are rule switches, and they are read-only through this interface.
	/// </summary>
	bool ResetTimeWhenFlagReset { get; }
	bool InstantTimeReset { get; }
	bool RespawnFlagIfDefenderPicksUp { get;}
	bool DefenderCannotPickUpUntilDelivered { get; }
	bool AttackersCannotPickUpOnceDelivered { get; }
}
