/*
 * Implements the leaf actions of a Behave behaviour tree that drives an AI-controlled player. The
 * constructor builds the tree with this object as its handler, and each TickTree call runs the
 * tree, which calls back into the Tick...Action overrides. Condition nodes read this bot's
 * Blackboard entry, found through _agent.BlackboardKey, and map a flag or state to Success or
 * Failure. Command nodes send an order to the EnemyAgent and usually return Success, while a few
 * return Running so the tree stays on them across ticks. Many nodes read
 * sender.ActiveFloatParameter as a per-node distance, range, divisor or odds value.
 */
using Behave.Runtime;
using UnityEngine;
using Tree = Behave.Runtime.Tree;

public class AIPlayerBotBehavior : BAAIPlayerBehavior_AIPlayerBotBlueprint {
    private readonly Tree _tree;
    /// <summary>
    /// Receives every movement and combat command, and its BlackboardKey selects this bot's
    /// Blackboard entry.
    /// </summary>
    private readonly EnemyAgent _agent;
    private readonly ICharacterManager _characterManager;
    /// <summary>
    /// Not readonly so that SetCharacter can swap it after construction.
    /// </summary>
    private ICharacterController _character;

    // Temporary variable to simulate changing target movement
    private Vector3 _targetMovePosition;
    private bool iHaveATarget;

    // Pirouette variables
    private float pirouetteSpeedModifier;
    private bool _pirouetteRight = true;

    // Stabbing
    private float stabTimer;
    private bool isStabbing;

    /// <summary>
    /// Passing this as the handler is what routes the tree's action nodes to the overrides below.
    /// </summary>
    public AIPlayerBotBehavior(EnemyAgent agent, ICharacterController character) {
        this._agent = agent;
        this._character = character;
        this._tree = BLAIPlayerBehavior.InstantiateTree(BLAIPlayerBehavior.TreeType.Character_Player_BasicBehavior, this);
    }

    // Switch characters.
    public void SetCharacter(ICharacterController character) {
        _character = character;
    }

    /// <summary>
    /// Each call runs the tree once and returns the result of its root.
    /// </summary>
    public BehaveResult TickTree() {
        return _tree.Tick();
    }

    #region Setup On Game Start
    public override BehaveResult TickRetractArmsAction(Tree sender) {
        // Releasing the stab input is what retracts the arms before play starts.
        _agent.StabButtonUp();

        return BehaveResult.Success;
    }

    public override BehaveResult TickReleaseWeaponAction(Tree sender) {
        _agent.ReleaseWeapon();

        return BehaveResult.Success;
    }

    public override BehaveResult TickInitializeCleaveAction(Tree sender) {
        // Sets the dislodge timing with the arguments 3 and 8, which CheckDislodgeTime later
        // tests, and clears the attack state to None.
        Blackboard.GetCharacter(_agent.BlackboardKey).SetDislodgeTime(3f, 8f);
        Blackboard.GetCharacter(_agent.BlackboardKey).UpdateAttackState(AgentPersonalityParameters.AttackState.None);

        return BehaveResult.Success;
    }

    public override BehaveResult TickRollDropWeaponAction(Tree sender) {
        // The drop chance grows with the square of the seconds since slot 0's item was picked up.
        // For example, 10 s with a parameter of 200 gives 100/200 = 0.5, so about half the rolls
        // drop the weapon. From about 14.1 s on, the ratio reaches 1 and every roll drops it. With
        // a parameter of 0, the ratio is infinity and the roll always drops, unless the elapsed
        // time is also 0, which gives NaN and fails.
        float time = Mathf.Pow(Time.timeSinceLevelLoad - Blackboard.GetCharacter(_agent.BlackboardKey).GetItemPickupTime(0), 2f) / sender.ActiveFloatParameter;
        float roll = UnityEngine.Random.Range(0f, 1f);

        if (roll <= time) {
            _agent.ReleaseWeapon();
            return BehaveResult.Success;
        }

        return BehaveResult.Failure;
    }

    public override BehaveResult TickDislodgeWeaponAction(Tree sender) {
        // While CheckDislodgeTime holds, the bot keeps moving and the node returns Running, so the
        // tree re-enters it every tick. Once it stops holding, the node returns Success.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CheckDislodgeTime()) {
            // Moves toward the item held in slot 0 along the normalized direction, scaled to
            // length 3.
            _agent.SetMoveDirection((Blackboard.GetItem(Blackboard.GetCharacter(_agent.BlackboardKey).GetItemID(0)).MyTransform.position - _agent.transform.position).normalized * 3);

            return BehaveResult.Running;
        }

        return BehaveResult.Success;
    }

    public override BehaveResult TickIsWeaponCleavedAction(Tree sender) {
        Blackboard.CharacterBoard cBoard = Blackboard.GetCharacter(_agent.BlackboardKey);

        // A missing board counts as Failure instead of being dereferenced.
        if (cBoard != null) {
            if (cBoard.IsHeldWeaponCleaved(0)) {
                return BehaveResult.Success;
            }
        }

        return BehaveResult.Failure;
    }

    public override BehaveResult TickHoldingWeaponAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).HoldingWeapon(0)) {
            return BehaveResult.Success;
        } else
            return BehaveResult.Failure;
    }

    // For weaving/chasing.
    public override BehaveResult TickRandomizeTargetMovePositionAction(Tree sender) {
        // The offset is added to the previous value, so repeated calls make a random walk. Each
        // call moves up to ActiveFloatParameter on x and z, and y stays unchanged.
        _targetMovePosition += new Vector3(UnityEngine.Random.Range(-sender.ActiveFloatParameter, sender.ActiveFloatParameter), 0, UnityEngine.Random.Range(-sender.ActiveFloatParameter, sender.ActiveFloatParameter));

        return BehaveResult.Success;
    }

    public override BehaveResult TickRollForSuccessAction(Tree sender) {
        // The int overload of Random.Range excludes its upper bound, so a parameter of 4 picks
        // from 0 to 3 and succeeds one time in four. Parameters below 2, including fractions that
        // truncate to 0, always succeed.
        if (UnityEngine.Random.Range(0, (int)sender.ActiveFloatParameter) == 0)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    #region Goal Planning
    public override BehaveResult TickCalcDestinationUtilityAction(Tree sender) {
        // All three destination utilities are computed first, and UpdateDestinationState is called
        // after them. The CheckState nodes then read the state that call leaves on the board.
        _agent.CalcGetWeaponUtility();
        _agent.CalcChasePlayerUtility();
        _agent.CalcRunawayUtility();

        _agent.UpdateDestinationState();

        return BehaveResult.Success;
    }

    // Destination Goal States
    public override BehaveResult TickCheckStateGetWeaponAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentDestinationState == AgentPersonalityParameters.DestinationState.GetWeapon) {
            return BehaveResult.Success;
        } else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickJumpAction(Tree sender) {
        // Jumps only when not already airborne. A jump in progress gives Failure, so the tree can
        // fall through to another branch.
        if (!Blackboard.GetCharacter(_agent.BlackboardKey).IsJumping) {
            _agent.Jump();
            return BehaveResult.Success;
        } else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickEvadeAction(Tree sender) {
        _agent.Evade();

        return BehaveResult.Success;
    }

    public override BehaveResult TickIsEvadeRunningAction(Tree sender) {
        // This node never returns Success. It holds the tree here with Running while the evade
        // lasts, then returns Failure.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).IsEvading)
            return BehaveResult.Running;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickCheckIncomingWeaponAction(Tree sender) {
        if (_agent.WeaponIncoming) {
            // Clearing the flag consumes the event, so one incoming weapon produces a single
            // Success.
            _agent.WeaponIncoming = false;

            return BehaveResult.Success;
        } else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickStabAction(Tree sender) {
        _agent.Stab();

        return BehaveResult.Success;
    }
    #endregion

    public BehaveResult TickReturnSuccessAction(Tree sender) {
        return BehaveResult.Success;
    }

    public override BehaveResult TickRunFromTargetAction(Tree sender) {
        // Looks up the board of the current destination target by its ID. If there is no such
        // target, the node fails and clears the running state.
        if (Blackboard.GetCharacter(Blackboard.GetCharacter(_agent.BlackboardKey).GetCurrentDestinationTargetID()) != null) {
            // The offset points from the target away through the agent, scaled by the float parameter,
            // and is added to the agent's position.
            _agent.SetSeekerDestination(_agent.transform.position + (_agent.transform.position - Blackboard.GetCharacterTargetPosition(_agent.BlackboardKey)).normalized * sender.ActiveFloatParameter);
            // Records on the board that the bot is running away, and the failure path below sets
            // it back to false.
            Blackboard.GetCharacter(_agent.BlackboardKey).SetStateIsRunning(true);
            return BehaveResult.Success;
        }

        Blackboard.GetCharacter(_agent.BlackboardKey).SetStateIsRunning(false);
        return BehaveResult.Failure;
    }

    public override BehaveResult TickSetStateAttackFalseAction(Tree sender) {
        Blackboard.GetCharacter(_agent.BlackboardKey).SetStateIsAttacking(false);

        return BehaveResult.Success;
    }

    public override BehaveResult TickCheckDistanceToTargetLessThanOrEqualToAction(Tree sender) {
        // Because && short-circuits, the target transform is read only when a target exists. With
        // a parameter of 2, a target 1.5 units away gives Success.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).HasTarget() && Vector3.Distance(_agent.transform.position, Blackboard.GetCharacterTargetTransform(_agent.BlackboardKey).position) <= sender.ActiveFloatParameter)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public BehaveResult TickDashAction(Tree sender) {
        _agent.Dash();

        return BehaveResult.Success;
    }

    public override BehaveResult TickCanEvadeAction(Tree sender) {
        // The evade timer starts in the same tick that CanEvade passes, so the check and the timer
        // start stay together.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CanEvade(sender.ActiveFloatParameter)) {
            Blackboard.GetCharacter(_agent.BlackboardKey).StartEvadeTimer();
            return BehaveResult.Success;
        } else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickPirouetteAction(Tree sender) {
        _agent.Pirouette();

        return BehaveResult.Success;
    }

    public override BehaveResult TickIsAttackingAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).IsAttacking)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickResetFaceDirectionAction(Tree sender) {
        // A zero vector resets the facing direction.
        _agent.Face(Vector2.zero);

        return BehaveResult.Success;
    }

    public override BehaveResult TickPickupWeaponAction(Tree sender) {
        // Pickup is started only when the bot's hand is empty and it is within
        // ActiveFloatParameter of its target position.
        if (!Blackboard.GetCharacter(_agent.BlackboardKey).HoldingWeapon(0) && Vector3.Distance(_agent.transform.position, Blackboard.GetCharacterTargetPosition(_agent.BlackboardKey)) <= sender.ActiveFloatParameter) {
            _agent.InitiateItemPickup();
        }

        // This node never fails. It returns Running until slot 0 holds a weapon, so the tree waits
        // here until the pickup completes.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).HoldingWeapon(0)) {
            return BehaveResult.Success;
        }

        return BehaveResult.Running;
    }

    #region Attack Planning
    public override BehaveResult TickCalcAttackStateAction(Tree sender) {
        // All four attack utilities are computed before UpdateAttackState, and the CheckState
        // nodes below then read the resulting attack state.
        _agent.CalcPunchUtility();
        _agent.CalcStabUtility();
        _agent.CalcSwingUtility();
        _agent.CalcThrowUtility();

        _agent.UpdateAttackState();

        return BehaveResult.Success;
    }

    public override BehaveResult TickDropWeaponAction(Tree sender) {
        _agent.InitiateItemPickup();

        return BehaveResult.Success;
    }

    public override BehaveResult TickCheckStateSwingingAction(Tree sender) {
        // The four attack-state checks differ only in the state they compare against. Each returns
        // Success on a match.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentAttackState == AgentPersonalityParameters.AttackState.Swing)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickCheckStateThrowAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentAttackState == AgentPersonalityParameters.AttackState.Throw)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickCheckStateStabbingAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentAttackState == AgentPersonalityParameters.AttackState.Stab)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickCheckStatePunchingAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentAttackState == AgentPersonalityParameters.AttackState.Punch)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickStartPunchingAction(Tree sender) {
        _agent.StartPunching();

        return BehaveResult.Success;
    }
    #endregion

    #region Movement Branch States
    public override BehaveResult TickCheckRunFromTargetStateAction(Tree sender) {
        // Selects the run-away movement branch only when the destination state is Runaway.
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentDestinationState == AgentPersonalityParameters.DestinationState.Runaway)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }

    public override BehaveResult TickCheckChaseStateAction(Tree sender) {
        if (Blackboard.GetCharacter(_agent.BlackboardKey).CurrentDestinationState == AgentPersonalityParameters.DestinationState.ChasePlayer)
            return BehaveResult.Success;
        else
            return BehaveResult.Failure;
    }
    #endregion

    // Set idle destination to current location.
    public override BehaveResult TickIdleAction(Tree sender) {
        // Setting the destination to the bot's own position keeps the seeker from moving it
        // anywhere.
        _agent.SetSeekerDestination(_agent.transform.position);

        return BehaveResult.Success;
    }
    #endregion
}
