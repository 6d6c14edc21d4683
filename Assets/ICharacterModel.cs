/*
 * Holds a character's data: identity, colours, damage multipliers, spawn, award and results
 * offsets, the prefab, the material type and statistics. It also holds movement and control state.
 * Setters exist only on the visual option, AllowControl, SpeedAcc, DashActive, IsGrounded,
 * MoveInput, LookInput, JumpAllowed and JumpRequested.
 */
using UnityEngine;


public interface ICharacterModel : IVisualMaterialModel {

	int Id { get; }
	string Name { get; }
	string Tag { get; }
	bool IsPlayerCharacter { get; }
	float DashStartSpeed { get; }
	float DashMaxSpeed { get; }
	Vector3 SpawnOffset{ get; }
	Color BaseColor { get; }
	Color HurtColor { get; }
	/// <summary>
	/// Slicing damage and general damage each have their own received multiplier.
	/// </summary>
	float SliceDamageReceivedMult { get; }
	float DamageReceivedMult { get; }
	Vector3 AwardOffsetOne { get; }
	Vector3 AwardOffsetTwo { get; }
	Vector3 ResultsFeathersOffset { get; }
	IVisualOptionModel VisualOption { get; set; }

	bool AllowControl { get; set; }
	float SpeedAcc { get; set; }
	float SpeedAccMax { get; }
	float VelocityMax { get; }
	float AirControlRatio { get; }
	bool DashActive { get; set; }
	bool IsGrounded { get; set; }

	/// <summary>
	/// Moving and MoveAllowed are read-only here; MoveAllowed changes through SetMoveAllowed, while
	/// move input has both a setter and SetMoveInput.
	/// </summary>
	bool Moving { get; }
	bool MoveAllowed { get; }
	Vector3 MoveInput { get; set; }
	Vector3 LookInput { get; set; }

	bool JumpAllowed { get; set; }
	bool JumpRequested { get; set; }

	GameObject Prefab { get; }
	MaterialType MaterialType { get; }
	ICharacterStatisticsModel CharacterStatistics { get; }
	IPlayerStatisticsController PlayerStatistics { get; }

	void SetMoveInput (Vector3 value);
	void SetMoveAllowed (bool value);
	void Reset ();
}
