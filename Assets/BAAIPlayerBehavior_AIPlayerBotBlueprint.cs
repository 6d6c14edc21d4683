/*
 * Supplies a default agent for Behave.Runtime behaviour trees: an abstract IAgent base whose
 * subclasses replace only the handlers they need. Each action has three virtual methods. Init
 * returns Success by itself, Tick forwards to the shared Tick, and Reset forwards to the shared
 * Reset. Overriding the shared Tick or Reset therefore changes every action that has no override
 * of its own, while overriding one action's method changes that action alone. A static list of
 * tree types and a first-id priority choice complete the shared surface.
 */
using Behave.Runtime;

public abstract class BAAIPlayerBehavior_AIPlayerBotBlueprint : IAgent
{
	/// <summary>
	/// Being protected, the constructor can be reached only from a subclass, and the class is
	/// abstract anyway.
	/// </summary>
	protected BAAIPlayerBehavior_AIPlayerBotBlueprint() { }

	/// <summary>
	/// The same fifteen tree types are shared by every instance, since the array is static and
	/// built once when the type initialises.
	/// </summary>
	static BLAIPlayerBehavior.TreeType[] st = new BLAIPlayerBehavior.TreeType[] {
		BLAIPlayerBehavior.TreeType.Character_Player_Attack_GetStabby,BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior_Evade,BLAIPlayerBehavior.TreeType.Character_Player_Attack_HitMeBabyOneMoreTime,BLAIPlayerBehavior.TreeType.Character_Player_Attack_ThrowWeapon,BLAIPlayerBehavior.TreeType.Character_Player_Attack_SwingBatterSwing,BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior_Cleave,BLAIPlayerBehavior.TreeType.Character_Player_Destination,BLAIPlayerBehavior.TreeType.Character_Player_Destination_GetWeapon,BLAIPlayerBehavior.TreeType.Character_Player_Destination_RunAway,BLAIPlayerBehavior.TreeType.Character_Player_Destination_ChasePlayer,BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior,BLAIPlayerBehavior.TreeType.Character_Player_Path_CircleTarget,BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior_RandomizedJump,BLAIPlayerBehavior.TreeType.Character_Player_Attack_EndAttack,BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior_RandomDropWeapon
	};

	/// <summary>
	/// Returns the static array itself rather than a copy, so writing an element through this
	/// property changes what every later caller sees.
	/// </summary>
	public static BLAIPlayerBehavior.TreeType[] SupportedTrees {
		get { return st; }
	}

	/// <summary>
	/// Is the common fallback for all Tick*Action methods below, which return whatever this
	/// returns. By default each action ticks to Success at once.
	/// </summary>
	public virtual BehaveResult Tick(Tree sender)
	{
		return BehaveResult.Success;
	}
	/// <summary>
	/// Does nothing by default. Each Reset*Action method ends up here unless a subclass overrides
	/// that method.
	/// </summary>
	public virtual void Reset(Tree sender)
	{
	}
	/// <summary>
	/// Ignores sender and picks the first id passed in: for ids 3, 1, 2 it returns 3. Called with
	/// no ids, params gives an empty array, and ids[0] throws IndexOutOfRangeException.
	/// </summary>
	public virtual int SelectTopPriority(Tree sender, params int[] ids)
	{
		return ids[0];
	}

	/// <summary>
	/// Init returns Success directly instead of calling Tick, so overriding the shared Tick leaves
	/// every Init*Action unchanged.
	/// </summary>
	public virtual BehaveResult InitCheckStateStabbingAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	/// <summary>
	/// Has no logic of its own: the result is exactly the shared Tick's result for the same sender.
	/// </summary>
	public virtual BehaveResult TickCheckStateStabbingAction(Tree sender)
	{
		return Tick(sender);
	}
	/// <summary>
	/// Passes the same sender on to the shared Reset, so one Reset override covers this action too.
	/// </summary>
	public virtual void ResetCheckStateStabbingAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitStabAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickStabAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetStabAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Like every trio here, overriding only Init leaves this action's Tick still reporting Success
	/// through the shared Tick.
	/// </summary>
	public virtual BehaveResult InitCalcAttackStateAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCalcAttackStateAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCalcAttackStateAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCalcDestinationUtilityAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCalcDestinationUtilityAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCalcDestinationUtilityAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// By default this check reports Success whatever the game state, because its Tick falls
	/// through to the shared Tick.
	/// </summary>
	public virtual BehaveResult InitCanEvadeAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCanEvadeAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCanEvadeAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckChaseStateAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckChaseStateAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckChaseStateAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Overriding TickCheckIncomingWeaponAction bypasses the shared Tick for this action only. The
	/// other actions keep the fallback.
	/// </summary>
	public virtual BehaveResult InitCheckIncomingWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckIncomingWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckIncomingWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckRunFromTargetStateAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckRunFromTargetStateAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckRunFromTargetStateAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckStateGetWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckStateGetWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckStateGetWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckStatePunchingAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckStatePunchingAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckStatePunchingAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckStateSwingingAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckStateSwingingAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckStateSwingingAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCheckStateThrowAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckStateThrowAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckStateThrowAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Since Init, Tick and Reset are separate virtuals, a subclass may override any subset of
	/// them. Each one it leaves alone keeps the default behaviour described above.
	/// </summary>
	public virtual BehaveResult InitDislodgeWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickDislodgeWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetDislodgeWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitDropWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickDropWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetDropWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Evade and CanEvade, further up, are separate actions with separate trios, so overriding one
	/// changes nothing in the other.
	/// </summary>
	public virtual BehaveResult InitEvadeAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickEvadeAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetEvadeAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitIdleAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickIdleAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetIdleAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitInitializeCleaveAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickInitializeCleaveAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetInitializeCleaveAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Reports Success by default through the shared Tick, the same as every other check-style
	/// action in this class.
	/// </summary>
	public virtual BehaveResult InitIsEvadeRunningAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickIsEvadeRunningAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetIsEvadeRunningAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitIsWeaponCleavedAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickIsWeaponCleavedAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetIsWeaponCleavedAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitPickupWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickPickupWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetPickupWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitPirouetteAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickPirouetteAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetPirouetteAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Gets no randomness by default: Init and Tick both return Success, and Reset does nothing.
	/// </summary>
	public virtual BehaveResult InitRandomizeTargetMovePositionAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickRandomizeTargetMovePositionAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetRandomizeTargetMovePositionAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitReleaseWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickReleaseWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetReleaseWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitRunFromTargetAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickRunFromTargetAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetRunFromTargetAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitSetTargetWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickSetTargetWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetSetTargetWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitStartPunchingAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickStartPunchingAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetStartPunchingAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Takes no distance parameter: every handler here receives only the sender tree, so any
	/// threshold must come from the subclass.
	/// </summary>
	public virtual BehaveResult InitCheckDistanceToTargetLessThanOrEqualToAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCheckDistanceToTargetLessThanOrEqualToAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCheckDistanceToTargetLessThanOrEqualToAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitCircleTargetAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickCircleTargetAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetCircleTargetAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Init returns Success without touching sender, so a null sender is passed through harmlessly
	/// by the default Init.
	/// </summary>
	public virtual BehaveResult InitSetTargetToNearestPlayerAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickSetTargetToNearestPlayerAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetSetTargetToNearestPlayerAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Passing a null sender to the default Tick or Reset is also harmless, because neither base
	/// method reads it.
	/// </summary>
	public virtual BehaveResult InitJumpAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickJumpAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetJumpAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Defaults to a certain Success with no roll, because Tick falls back to the shared Tick.
	/// </summary>
	public virtual BehaveResult InitRollForSuccessAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickRollForSuccessAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetRollForSuccessAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitResetFaceDirectionAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickResetFaceDirectionAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetResetFaceDirectionAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitRetractArmsAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickRetractArmsAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetRetractArmsAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Its Reset, like every Reset*Action, forwards to the shared Reset, which is empty unless a
	/// subclass overrides it.
	/// </summary>
	public virtual BehaveResult InitSetStateAttackFalseAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickSetStateAttackFalseAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetSetStateAttackFalseAction(Tree sender)
	{
		Reset(sender);
	}

	public virtual BehaveResult InitHoldingWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickHoldingWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetHoldingWeaponAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Reports Success by default whether or not anything is attacking, because the result comes
	/// from the shared Tick.
	/// </summary>
	public virtual BehaveResult InitIsAttackingAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickIsAttackingAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetIsAttackingAction(Tree sender)
	{
		Reset(sender);
	}

	/// <summary>
	/// Is the last trio in the class and follows the same pattern: Init succeeds directly, Tick and
	/// Reset delegate to the shared methods.
	/// </summary>
	public virtual BehaveResult InitRollDropWeaponAction(Tree sender)
	{
		return BehaveResult.Success;
	}
	public virtual BehaveResult TickRollDropWeaponAction(Tree sender)
	{
		return Tick(sender);
	}
	public virtual void ResetRollDropWeaponAction(Tree sender)
	{
		Reset(sender);
	}
}
