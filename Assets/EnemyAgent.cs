/*
 * Drives an AI-controlled character by scoring choices and turning them into simulated input. The
 * Calc methods each score one option against every other character or item on the shared
 * Blackboard and store the best score and its key there. UpdateDestinationState and
 * UpdateAttackState then pick the winning state from those scores. FixedUpdate moves along an A*
 * path toward the chosen target, and the Task-based coroutines press and release input channels
 * for attacks, jumps, pickups and evasion. A subclass must call SetupAgentBehaviour before
 * anything else, because nearly every method reads the Blackboard through BlackboardKey.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Pathfinding;
using UniRx;

[RequireComponent(typeof(Seeker))]
public abstract class EnemyAgent : MonoBehaviour
{
	/// <summary>
	/// Distance in world units at which the current waypoint counts as reached, so
	/// ShouldIContinueOnPath moves on to the next one.
	/// </summary>
	public const float MIN_WAY_POINT_DISTANCE = 3.0f;

	public AgentPersonalityParameters personalityParameters = new AgentPersonalityParameters();

	public bool ignoreOtherAgents = true;

	/// <summary>
	/// Per-agent weapon preference, filled in Awake with ranks 1 to N in shuffled order.
	/// CalcGetWeaponUtility looks it up by item type.
	/// </summary>
	public Dictionary<ItemType, float> weaponPriorityDictionary = new Dictionary<ItemType, float>();

	#region Internal

	private Vector3 faceDirection;

	protected Vector3 _moveDirecton = Vector3.zero;

	protected Seeker _seeker;
	protected Path _path;

	protected Transform _cachedTransform;
	protected GameObject _cachedGameObject;

	protected int _incomingWeaponKey;

	protected Vector3 evadeDirection;

	protected bool _weaponIncoming = false;

	//properties for path finding
	protected bool _continueOnPath = false;
	protected Vector3 _waypointPosition;
	protected int _currentWaypointIndex;
	/// <summary>
	/// Set while a Seeker request is pending, so FixedUpdate starts no new path until
	/// PathCalculationComplete clears it.
	/// </summary>
	protected bool _pathBeingCalculated;

	//input and aggregation
	protected IControlsInputReceiver _characterInput;
	protected ICharacterController _characterController;

	/// <summary>
	/// Emits this agent once from HandleDeath to anyone subscribed through WhenDeath.
	/// </summary>
	protected readonly ISubject<EnemyAgent> _whenDeath = new Subject<EnemyAgent>();
	protected bool _turnRight = false;
	protected bool _isPunching = false;
	protected bool _isStabbing = false;
	protected bool _isSwinging = false;

	/// <summary>
	/// Scratch reference reused by the face-target coroutines each frame.
	/// </summary>
	private Blackboard.Board _tempCharacter;
	private Task _taskJump;
	private Task _taskReleaseWeapon;
	private Task _taskPickup;
	private Task _taskPirouette;
	private Task _taskFacePunchingTarget;
	private Task _taskLeftPunch;
	private Task _taskRightPunch;
	private Task _taskEvade;
	private Task _taskDash;
	private Task _taskStab;
	private Task _taskFaceStabTarget;
	#endregion

	#region Properties

	public bool WeaponIncoming
	{
		get { return _weaponIncoming; }
		set { _weaponIncoming = value; }
	}

	public int IncomingWeaponKey
	{
		get { return _incomingWeaponKey; }
	}

	/// <summary> whether or not the character is dead or alive </summary>
	public bool Alive
	{
		get { return _characterController.Statistics.Alive; }
	}

	/// <summary> whether or not the character is turning right (clockwise) or counterclockwise </summary>
	public bool TurnRight
	{
		get { return _turnRight; }
	}

	/// <summary> the character's key from the blackboard </summary>
	public int BlackboardKey
	{
		get { return _characterController.BlackboardKey; }
		set { _characterController.BlackboardKey = value; }
	}

	public bool IsBlackboardKeySet
	{
		get { return ((_characterController != null) && (_characterController.IsBlackboardSet)); }
	}

	/// <summary> called to return the DeathObservable </summary>
	public IObservable<EnemyAgent> WhenDeath
	{
		get { return _whenDeath; }
	}

	#endregion

	public abstract void SetupAgentBehaviour(IControlsInputReceiver characterInput, ICharacterController characterController, bool ignoreOtherAgents);

	public void Awake()
	{
		// If a subclass is set up for a separate controller transform, SetupAgentBehaviour
		// overwrites this cached transform.
		_cachedTransform = transform;
		_seeker = GetComponent<Seeker>();

		// Random order gives each agent its own weapon ranking. With three weapon types the ranks
		// are 1, 2 and 3 in some order.
		ItemType[] weaponTypes = ShuffleArray<ItemType>(ItemTypeExtension.GetWeaponTypeArray());
		for (int index = 0; index < weaponTypes.Length; index++)
		{
			weaponPriorityDictionary[weaponTypes[index]] = index + 1;
		}
	}

	/// <summary>
	/// A new path toward the target is asked for only when none is pending and the agent is not
	/// running from it (the tree then sets the destination). The move input is still sent every step,
	/// using the last direction, even when no path is being followed.
	/// </summary>
	public void FixedUpdate()
	{
		if (IsBlackboardKeySet)
		{	
			// With no destination state, the drone is sent zero input and path following is
			// skipped for this step.
			if (Blackboard.GetCharacter(BlackboardKey).CurrentDestinationState == AgentPersonalityParameters.DestinationState.None) {
				MoveDrone(Vector2.zero);
				return;
			}
			if ((!_pathBeingCalculated) && (Blackboard.GetCharacter(BlackboardKey).HasTarget()) && (Blackboard.GetCharacter(BlackboardKey).CurrentDestinationState != AgentPersonalityParameters.DestinationState.Runaway)) {
				// A path request is sent whenever none is pending, so the path is recomputed as
				// soon as the last one returns.
				SetSeekerDestination(Blackboard.GetCharacterTargetPosition(BlackboardKey));

			}
			// if player spawns on top of agent, or vice versa, don't want to calculate path
			if (ShouldIContinueOnPath())
			{
				SetMoveDirection();
			}
			// Packs the planar x and z of the move direction into the x and y of the movement
			// axis. The vertical component is dropped.
			MoveDrone(Vector3.right * _moveDirecton.x + Vector3.up * _moveDirecton.z);
		}
	}

	/// <summary> Calculates the utility value of choosing a chase target. (measured each frame) </summary>
	public void CalcChasePlayerUtility()
	{
		float chasePlayerUtility = 0;
		float tempUtility;

		//Calculate chase player utility
		int chasingPlayerID = 0;
		// With only this agent registered there is nothing to chase, so the score is zero and the
		// target key is int.MinValue.
		if ((Blackboard.CharacterKeys.Count > 1))
		{
			for (int index = 0; index < Blackboard.CharacterKeys.Count; index++)
			{
				if (Blackboard.CharacterKeys[index] != BlackboardKey)
				{
					if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman))
					{
						//Health
						tempUtility = Mathf.Pow(Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.CharacterKeys[index]].MyTransform.position) + 1f,
												personalityParameters.chase_falloffModifier);
						tempUtility = Mathf.Clamp01(tempUtility);
						tempUtility *= Mathf.Pow(GetNormalizedHealth(), 2);
						tempUtility = Mathf.Clamp01(tempUtility);

						// if not holding weapon, more inclined to chase
						if (!Blackboard.GetCharacter(BlackboardKey).HoldingWeapon(0))
						{
							tempUtility *= personalityParameters.chase_notHoldingWeaponModifier;
						}
						// if target is holding weapon, will less inclined to chase
						if (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).HoldingWeapon(0))
						{
							tempUtility *= personalityParameters.chase_targetHoldingWeaponModifier;
						}

						// A strict comparison keeps the first of any equal scores. If no candidate
						// beats zero, the key at index 0 is reported with a score of 0.
						if (tempUtility > chasePlayerUtility)
						{
							chasePlayerUtility = tempUtility;
							chasingPlayerID = index;
						}
					}
				}
			}
			Blackboard.GetCharacter(BlackboardKey).UpdateChasePlayerUtility(chasePlayerUtility, Blackboard.CharacterKeys[chasingPlayerID]);
		} else {
			Blackboard.GetCharacter(BlackboardKey).UpdateChasePlayerUtility(0, int.MinValue);
		}
	}

	/// <summary> Calculates the utility value of finding a runaway target. (measured each frame) </summary>
	public void CalcRunawayUtility()
	{
		float runawayUtility = 0;
		float tempUtility;

		//Calculate runaway utility
		int runawayID = 0;
		if ((Blackboard.CharacterKeys.Count > 1))
		{
			for (int index = 0; index < Blackboard.CharacterKeys.Count; index++)
			{
				if (Blackboard.CharacterKeys[index] != BlackboardKey)
				{
					if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman))
					{
						//Health
						tempUtility = 1 / (1 + Mathf.Exp(personalityParameters.runaway_distanceSkewness * 
											Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.CharacterKeys[index]].MyTransform.position) - 
											personalityParameters.runaway_distanceOffset));
						// Adds 1 − health^runaway_healthFalloffModifier, which is 0 at full health
						// and 1 at zero health, before clamping. Low health alone can therefore
						// push the score to 1.
						tempUtility += -Mathf.Pow(GetNormalizedHealth(), personalityParameters.runaway_healthFalloffModifier) + 1f;
						tempUtility = Mathf.Clamp01(tempUtility);

						if (Blackboard.GetCharacter(BlackboardKey).HoldingWeapon(0))
						{
							tempUtility *= personalityParameters.runaway_holdingWeaponModifier;
						}

						if (runawayUtility < tempUtility)
						{
							runawayUtility = tempUtility;
							runawayID = index;
						}
					}
				}
			}
			Blackboard.GetCharacter(BlackboardKey).UpdateRunawayUtility(runawayUtility, Blackboard.CharacterKeys[runawayID]);
		} else {
			Blackboard.GetCharacter(BlackboardKey).UpdateRunawayUtility(0, int.MinValue);
		}
	}

	/// <summary>  Calculates the utility value of getting a weapon (measured each frame) </summary>
	public void CalcGetWeaponUtility()
	{
		float getWeaponUtility = 0;
		float tempUtility;

		int weaponID = 0;
		// Every item key is scored. An item scores 0 if it is held, is not a weapon type, or this
		// agent picked something up less than getWeapon_coolDown seconds ago.
		for (int index = 0; index < Blackboard.ItemKeys.Count; index++)
		{
			if (Blackboard.GetItem(Blackboard.ItemKeys[index]).isHeld || ((Blackboard.GetItem(Blackboard.ItemKeys[index]).itemType & ItemTypeExtension.weaponTypes) == 0) || 
				((Time.timeSinceLevelLoad - Blackboard.GetCharacter(BlackboardKey).GetItemPickupTime(0)) < personalityParameters.getWeapon_coolDown) )
			{
				tempUtility = 0;
			} else {
				// The score is 2·atan((d / falloff)^−2) / π. It is 1 at distance 0, 0.5 when d
				// equals getWeapon_falloffModifier, and tends to 0 far away.
				tempUtility = 2f * Mathf.Atan(Mathf.Pow(Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.ItemKeys[index]].MyTransform.position) / personalityParameters.getWeapon_falloffModifier, -2)) / Mathf.PI;

				// if already holding weapon, less inclined to pickup different one
				tempUtility *= personalityParameters.getWeapon_weaponPriorityModifier * (weaponPriorityDictionary[Blackboard.GetItem(Blackboard.ItemKeys[index]).itemType] + 5f) / (weaponPriorityDictionary.Count + 5f);
				if (Blackboard.GetCharacter(BlackboardKey).HoldingWeapon(0))
				{
					tempUtility *= personalityParameters.getWeapon_holdingWeaponModifier;
				}
			}

			if (tempUtility > getWeaponUtility)
			{
				getWeaponUtility = tempUtility;
				weaponID = index;
			}
		}

		// Only when items exist can ItemKeys[weaponID] be indexed. Otherwise the target key is
		// int.MinValue.
		if (Blackboard.ItemKeys.Count > 0)
		{
			Blackboard.GetCharacter(BlackboardKey).UpdateWeaponUtility(getWeaponUtility, Blackboard.ItemKeys[weaponID]);
		} else {
			Blackboard.GetCharacter(BlackboardKey).UpdateWeaponUtility(0, int.MinValue);
		}
	}

	/// <summary>  Calculates the utility value for throwing a weapon to a specified player. (measured each frame)</summary>
	public void CalcThrowUtility()
	{
		float throwUtility = 0;
		float tempUtility;

		if (!Blackboard.GetCharacter(BlackboardKey).HoldingWeapon(0))
		{
			Blackboard.GetCharacter(BlackboardKey).UpdateThrowUtility(0, int.MinValue);
			return;
		}

		float cosToPlayer;
		// How long the current item has been held. It feeds the throw cooldown factor below.
		float timeHoldingItem = Time.timeSinceLevelLoad - Blackboard.GetCharacter(BlackboardKey).GetItemPickupTime(0);
		Vector3 weaponSpeed = Blackboard.GetItem(Blackboard.GetCharacter(BlackboardKey).GetItemID(0)).MyRigidBody.velocity;

		int playerID = 0;
		for (int index = 0; index < Blackboard.CharacterKeys.Count; index++)
		{
			if (Blackboard.CharacterKeys[index] != BlackboardKey)
			{
				if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman))
				{

					// close to optimal distance, higher chance of throwing
					tempUtility = -Mathf.Pow((Vector3.Distance(_cachedTransform.position, Blackboard.GetPosition(Blackboard.CharacterKeys[index])) - personalityParameters.throw_optimalDistance) / 
												personalityParameters.throw_distanceRange, 4) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);

					// Faster speed, higher chance of throwing
					tempUtility *= -Mathf.Exp(-(weaponSpeed.magnitude - personalityParameters.throw_minSpeed) / 7f) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);

					// Need to wait for throwCoolDown
					tempUtility *= -Mathf.Exp(-(timeHoldingItem - personalityParameters.throw_throwCoolDown) / 10f) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);

					// More aligned, higher chance of throwing
					cosToPlayer = (Vector3.Angle(weaponSpeed, Blackboard.GetPosition(Blackboard.CharacterKeys[index]) -
												Blackboard.Table[Blackboard.GetCharacter(BlackboardKey).GetItemID(0)].MyRigidBody.worldCenterOfMass));
					tempUtility *= -Mathf.Pow(cosToPlayer / personalityParameters.throw_maxAngle, 2) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);

					if (throwUtility < tempUtility)
					{
						throwUtility = tempUtility;
						playerID = index;
					}
				}
			}
		}
		Blackboard.GetCharacter(BlackboardKey).UpdateThrowUtility(throwUtility, Blackboard.CharacterKeys[playerID]);
	}

	public void CalcPunchUtility()
	{
		float punchUtility = 0;
		float tempUtility;

		// Punching is scored only when no weapon is held, so holding one zeroes the punch score.
		if (Blackboard.GetCharacter(BlackboardKey).HoldingWeapon(0)) {
			Blackboard.GetCharacter(BlackboardKey).UpdatePunchUtility(0, int.MinValue);
			return;
		}

		int playerID = 0;
		for (int index = 0; index < Blackboard.CharacterKeys.Count; index++)
		{
			if (Blackboard.CharacterKeys[index] != BlackboardKey)
			{
				if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman))
				{
					// close aligned, higher chance of punching
					tempUtility = -Mathf.Pow(Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.CharacterKeys[index]].MyTransform.position) / personalityParameters.punch_maxDistance, .5f) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);

					if (punchUtility < tempUtility)
					{
						punchUtility = tempUtility;
						playerID = index;
					}
				}
			}
		}

		Blackboard.GetCharacter(BlackboardKey).UpdatePunchUtility(punchUtility, Blackboard.CharacterKeys[playerID]);
	}

	public void CalcStabUtility()
	{
		float stabUtility = 0;
		float tempUtility;

		// Only a held item whose type shares a flag with the stabbing weapon types is scored. The
		// distance curve matches the punch curve but uses stab_maxDistance.
		if ((CurrentWeapon() & ItemTypeExtension.stabbingWeaponTypes) == 0)
		{
			Blackboard.GetCharacter(BlackboardKey).UpdateStabUtility(0, int.MinValue);
			return;
		}

		int playerID = 0;
		for (int index = 0; index < Blackboard.CharacterKeys.Count; index++){
			if (Blackboard.CharacterKeys[index] != BlackboardKey){
				if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman)){
					tempUtility = -Mathf.Pow(Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.CharacterKeys[index]].MyTransform.position) / personalityParameters.stab_maxDistance, .5f) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);
					if (stabUtility < tempUtility)
					{
						stabUtility = tempUtility;
						playerID = index;
					}
				}
			}
		}
		Blackboard.GetCharacter(BlackboardKey).UpdateStabUtility(stabUtility, Blackboard.CharacterKeys[playerID]);
	}

	public void CalcSwingUtility()
	{
		float swingUtility = 0;
		float tempUtility;

		// Same gate and distance curve as stab, using the swinging weapon types and
		// swing_maxDistance.
		if ((CurrentWeapon() & ItemTypeExtension.swingingWeaponTypes) == 0)
		{
			Blackboard.GetCharacter(BlackboardKey).UpdateSwingUtility(0, int.MinValue);
			return;
		}

		int playerID = 0;
		for (int index = 0; index < Blackboard.CharacterKeys.Count; index++){
			if (Blackboard.CharacterKeys[index] != BlackboardKey){
				if ((!ignoreOtherAgents) || (Blackboard.GetCharacter(Blackboard.CharacterKeys[index]).IsHuman)){// close aligned, higher chance of swinging
					tempUtility = -Mathf.Pow(Vector3.Distance(_cachedTransform.position, Blackboard.Table[Blackboard.CharacterKeys[index]].MyTransform.position) / personalityParameters.swing_maxDistance, .5f) + 1f;
					tempUtility = Mathf.Clamp01(tempUtility);
					if (swingUtility < tempUtility)
					{
						swingUtility = tempUtility;
						playerID = index;
					}
				}
			}
		}
		Blackboard.GetCharacter(BlackboardKey).UpdateSwingUtility(swingUtility, Blackboard.CharacterKeys[playerID]);
	}

	private T[] ShuffleArray<T>(T[] array)
	{
		var r = new System.Random();
		int n = array.Length;
		// Fisher–Yates shuffle done in place. The returned array is the argument itself,
		// reordered.
		while (n > 1)
		{
			n--;
			T temp;
			var i = r.Next(n + 1);
			temp = array[i];
			array[i] = array[n];
			array[n] = temp;
		}

		return array;
	}

	public void MoveDrone(Vector3 direction)
	{
		_characterInput.Lower.SetAxis(direction);
	}

	public void StabButtonDown()
	{
		_characterInput.Right.SetAction(1f);
	}

	public void StabButtonUp()
	{
		_characterInput.Right.SetAction(0f);
	}

	public ItemType CurrentWeapon()
	{
		return Blackboard.GetCharacter(BlackboardKey).GetHeldItemType(0);
	}


	public void UpdateDestinationState()
	{
		Blackboard.CharacterBoard currentCharacterBoard = Blackboard.GetCharacter(BlackboardKey);

		// GetWeapon must be positive and strictly beat both chase and runaway. Ties fall through
		// to ChasePlayer, which must beat runaway, and then to Runaway. If every score is 0, the
		// state is None and FixedUpdate stops movement.
		if (currentCharacterBoard.WeaponUtiltyValue > 0 && currentCharacterBoard.WeaponUtiltyValue > currentCharacterBoard.ChaseTargetUtilityValue && currentCharacterBoard.WeaponUtiltyValue > currentCharacterBoard.RunFromTargetUtilityValue)
		{
			currentCharacterBoard.UpdateDestinationState(AgentPersonalityParameters.DestinationState.GetWeapon);
		} else if (currentCharacterBoard.ChaseTargetUtilityValue > 0 && currentCharacterBoard.ChaseTargetUtilityValue > currentCharacterBoard.RunFromTargetUtilityValue) {
			currentCharacterBoard.UpdateDestinationState(AgentPersonalityParameters.DestinationState.ChasePlayer);
		} else if (currentCharacterBoard.RunFromTargetUtilityValue > 0) { 
			currentCharacterBoard.UpdateDestinationState(AgentPersonalityParameters.DestinationState.Runaway);
		} else {
			currentCharacterBoard.UpdateDestinationState(AgentPersonalityParameters.DestinationState.None);
		}
	}

	public void UpdateAttackState()
	{
		Blackboard.CharacterBoard currentCharacterBoard = Blackboard.GetCharacter(BlackboardKey);
		// Fixed precedence of Stab, Swing, Throw, then Punch. Each option must be positive and
		// strictly greater than every option below it, and Punch needs only to be positive.
		if (currentCharacterBoard.StabUtilityValue > 0 && currentCharacterBoard.StabUtilityValue > currentCharacterBoard.PunchUtilityValue && currentCharacterBoard.StabUtilityValue > currentCharacterBoard.SwingUtilityValue && currentCharacterBoard.StabUtilityValue > currentCharacterBoard.ThrowUtilityValue)
		{
			currentCharacterBoard.UpdateAttackState(AgentPersonalityParameters.AttackState.Stab);
		}
		else if (currentCharacterBoard.SwingUtilityValue > 0 && currentCharacterBoard.SwingUtilityValue > currentCharacterBoard.PunchUtilityValue && currentCharacterBoard.SwingUtilityValue > currentCharacterBoard.ThrowUtilityValue)
		{
			currentCharacterBoard.UpdateAttackState(AgentPersonalityParameters.AttackState.Swing);
		}
		else if (currentCharacterBoard.ThrowUtilityValue > 0 && currentCharacterBoard.ThrowUtilityValue > currentCharacterBoard.PunchUtilityValue) {
			currentCharacterBoard.UpdateAttackState(AgentPersonalityParameters.AttackState.Throw);
		} else if (currentCharacterBoard.PunchUtilityValue > 0) {
			currentCharacterBoard.UpdateAttackState(AgentPersonalityParameters.AttackState.Punch);
		} else {
			currentCharacterBoard.UpdateAttackState(AgentPersonalityParameters.AttackState.None);
		}
	}

	public void StartPunching()
	{
		// The three punch tasks run together. Their loops end on their own once the attack state
		// leaves Punch, which clears _isPunching.
		if (!_isPunching)
		{
			_taskFacePunchingTarget = new Task(FacePunchingTargetCoroutine(), true);
			_taskLeftPunch = new Task(LeftPunchCoroutine(), true);
			_taskRightPunch = new Task(RightPunchCoroutine(), true);
		}
	}

	/// <summary> Takes care of all the communications to Drone Movement </summary>
	public void SetSeekerDestination(Vector3 destination)
	{
		_pathBeingCalculated = true;
		// The Seeker calls back into PathCalculationComplete when the path is ready.
		_seeker.StartPath(_cachedTransform.position, destination, PathCalculationComplete);
	}

	//Determines if movement input is required based on if we're close to the next waypoint and have reached a path
	public bool ShouldIContinueOnPath()
	{
		// Evading turns path following off. _continueOnPath becomes true again only when a new
		// path arrives, so FixedUpdate keeps sending the last direction, such as the evade
		// direction.
		if ((_path == null) || (Blackboard.GetCharacter(BlackboardKey).IsEvading))
		{
			_continueOnPath = false;
		}
		else
		{
			try
			{
				// Advances at most one waypoint per call, once the agent is within
				// MIN_WAY_POINT_DISTANCE of it.
				if ((_currentWaypointIndex < _path.vectorPath.Count) && (Vector3.Distance(_cachedTransform.position, _path.vectorPath[_currentWaypointIndex]) <= MIN_WAY_POINT_DISTANCE))
				{
					_currentWaypointIndex++;
				}

				if (_currentWaypointIndex >= _path.vectorPath.Count)
				{
					_continueOnPath = false;
				}
			}
			catch (Exception ex)
			{
				// Any error in waypoint handling is logged, and the previous _continueOnPath value
				// is returned.
				Debug.LogError(ex.Message);
			}
		}

		return _continueOnPath;
	}

	public void SetMoveDirection()
	{
		// Assumes ShouldIContinueOnPath has just returned true, so the index is inside vectorPath.
		// The waypoint's height is replaced with the agent's height, which keeps the direction
		// horizontal.
		_waypointPosition = _path.vectorPath[_currentWaypointIndex];
		_waypointPosition.Set(_waypointPosition.x, _cachedTransform.position.y, _waypointPosition.z);

		_moveDirecton = (_waypointPosition - _cachedTransform.position).normalized;
	}

	public void SetMoveDirection(Vector3 direction)
	{
		_moveDirecton = direction.normalized;
	}

	public virtual void HandleDeath(ICharacterDamageAssociation info)
	{
		// The horde manager is told first, then WhenDeath subscribers receive this agent.
		HordeManager.instance.DroneDied(this);
		_whenDeath.OnNext(this);
	}

	public virtual void DestroyAgent()
	{
		// Clearing IsBlackboardSet makes FixedUpdate do nothing from now on. Destroy(this) removes
		// only this component, not its GameObject.
		Blackboard.RemoveCharacter(BlackboardKey);
		_characterController.IsBlackboardSet = false;
		Destroy(this);
	}

	public virtual void ForceRemoveImmediately()
	{
		DestroyAgent();
		// The controller is removed after the agent has left the Blackboard.
		_characterController.Remove();
	}

	public float GetNormalizedHealth()
	{
		return _characterController.Statistics.HealthPerc;
	}

	public void Face(Vector2 direction)
	{
		// The Vector2 overload normalizes its input. The Vector3 overload passes x and z through
		// unscaled.
		_characterInput.Upper.SetAxis(direction.normalized);
	}

	public void Face(Vector3 direction)
	{
		_characterInput.Upper.SetAxis(new Vector2(direction.x, direction.z));
	}

	public void WatchOutForWeapon(int incomingWeaponKey)
	{
		_incomingWeaponKey = incomingWeaponKey;
		_weaponIncoming = true;
	}

	public void Evade()
	{
		if (!Blackboard.GetCharacter(BlackboardKey).IsEvading)
		{
			_taskEvade = new Task(EvadeCoroutine(), true);
		}
	}

	public void Dash()
	{        
		_taskDash = new Task(DashCoroutine(), true);
	}

	public void Stab(){
		if (!_isStabbing)
		{
			_taskStab = new Task(StabCoroutine(), true);
			_taskFaceStabTarget = new Task(FaceStabTargetCoroutine(), true);
		}
	}

	public void JumpButtonDown()
	{
		_characterInput.Upper.SetAction(1f);
	}

	public void JumpButtonUp()
	{
		_characterInput.Upper.SetAction(0f);
	}

	public void Jump()
	{
		_taskJump = new Task(JumpCoroutine(), true);
	}

	public void ReleaseWeapon()
	{
		_taskReleaseWeapon = new Task(ReleaseWeaponCoroutine(), true);
	}

	public void InitiateItemPickup()
	{
		if (!Blackboard.GetCharacter(BlackboardKey).IsPickingUp)
		{
			_taskPickup = new Task(PickupCoroutine(), true);
		}
	}

	public bool WeaponAimedAtTarget(float maxAngle)
	{
		// Compares the held item's velocity with the direction from the agent to its Blackboard
		// target. It returns true when the angle is at most maxAngle degrees.
		if (Vector3.Angle(Blackboard.Table[Blackboard.GetCharacter(BlackboardKey).GetItemID(0)].MyRigidBody.velocity, Blackboard.GetCharacterTargetPosition(BlackboardKey) - _cachedTransform.position) <= maxAngle)
		{
			return true;
		}
		return false;
	}

	public void Pirouette()
	{
		if (!_isSwinging)
		{
			// Picks clockwise or counterclockwise with equal odds, exposed through TurnRight.
			_turnRight = UnityEngine.Random.Range(0, 2) == 0 ? true : false;
			_taskPirouette = new Task(PirouetteCoroutine(), true);
		}
	}

	protected void ResetCoroutineTasks()
	{
		if (_taskJump != null)
		{
			_taskJump.Stop();
			_taskJump = null;
		}
		if (_taskReleaseWeapon != null)
		{
			_taskReleaseWeapon.Stop();
			_taskReleaseWeapon = null;
		}
		if (_taskPickup != null)
		{
			_taskPickup.Stop();
			_taskPickup = null;
		}
		if (_taskPirouette != null)
		{
			_taskPirouette.Stop();
			_taskPirouette = null;
		}
		if (_taskFacePunchingTarget != null)
		{
			_taskFacePunchingTarget.Stop();
			_taskFacePunchingTarget = null;
		}
		if (_taskLeftPunch != null)
		{
			_taskLeftPunch.Stop();
			_taskLeftPunch = null;
		}
		if (_taskRightPunch != null)
		{
			_taskRightPunch.Stop();
			_taskRightPunch = null;
		}
		// Every task field that is set is stopped and nulled, so none of these coroutines keeps
		// sending input afterward.
		if (_taskRightPunch != null)
		{
			_taskRightPunch.Stop();
			_taskRightPunch = null;
		}
		if (_taskEvade != null)
		{
			_taskEvade.Stop();
			_taskEvade = null;
		}
		if (_taskDash != null)
		{
			_taskDash.Stop();
			_taskDash = null;
		}
		if (_taskStab != null)
		{
			_taskStab.Stop();
			_taskStab = null;
		}
		if (_taskFaceStabTarget != null)
		{
			_taskFaceStabTarget.Stop();
			_taskFaceStabTarget = null;
		}
	}

	private IEnumerator FacePunchingTargetCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);

		// Re-aims at the punch target every frame until the attack state changes, skipping frames
		// when the target is missing from the table or has no transform. Facing is then reset to
		// zero.
		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Punch)
		{
			if (Blackboard.Table.ContainsKey(myCharacterBoard.PunchTargetPlayerID))
			{
				_tempCharacter = Blackboard.Table[myCharacterBoard.PunchTargetPlayerID];
				if (_tempCharacter.MyTransform != null)
				{
					Face(_tempCharacter.MyTransform.position - _cachedTransform.position);
				}
			} 
			yield return null;
		}
		Face(new Vector2(0, 0));
	}

	private IEnumerator LeftPunchCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);
		_isPunching = true;

		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Punch)
		{
			// Left-hand presses alternate press and release at random 0.15–0.3 s intervals.
			_characterInput.Left.SetAction(1f);

			yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.3f));
			_characterInput.Left.SetAction(0f);

			yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.3f));
		}
		_isPunching = false;
	}

	private IEnumerator RightPunchCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);
		_isPunching = true;

		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Punch)
		{
			// The right hand waits before its first press, so it is offset from the left hand.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.3f));

			_characterInput.Right.SetAction(1f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.3f));
			_characterInput.Right.SetAction(0f);
		}
		_isPunching = false;
	}

	//Call when _path has been calculated. Sets tracking variables and starts player movement.
	private void PathCalculationComplete(Path p)
	{
		// A failed path leaves the previous path and waypoint index in place. The pending flag is
		// still cleared, so a new request can be made next step.
		if (p.error)
		{
			Debug.LogWarning("No path found!!!");
		}
		else
		{
			_continueOnPath = true;
			_currentWaypointIndex = 0;
			_path = p;
		}
		_pathBeingCalculated = false;
	}

	//Face StabTarget Coroutine
	private IEnumerator FaceStabTargetCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);

		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Stab)
		{
			if (Blackboard.Table.ContainsKey(myCharacterBoard.StabTargetPlayerID))
			{
				_tempCharacter = Blackboard.Table[myCharacterBoard.StabTargetPlayerID];
				if (_tempCharacter.MyTransform != null)
				{
					Face(_tempCharacter.MyTransform.position - _cachedTransform.position);
				}
			}
			
			yield return null;
		}
		Face(new Vector2(0, 0));
	}

	//Dash ForwardCoroutine
	private IEnumerator DashCoroutine()
	{
		_characterInput.Lower.SetAction(1f);
		// The dash action is held for a single frame.
		yield return new WaitForEndOfFrame();
		_characterInput.Lower.SetAction(0f);
	}

	private IEnumerator StabCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);
		_isStabbing = true;
		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Stab)
		{
			StabButtonDown();
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));

			StabButtonUp();
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));
		}
		_isStabbing = false;
	}

	private IEnumerator PickupCoroutine()
	{
		// IsPickingUp blocks InitiateItemPickup from starting another pickup during this 0.4 s
		// sequence.
		Blackboard.GetCharacter(BlackboardKey).IsPickingUp = true;

		_characterInput.Right.SetGrab(1f);
		yield return new WaitForSeconds(0.1f);
		_characterInput.Right.SetGrab(0f);
		yield return new WaitForSeconds(0.3f);

		Blackboard.GetCharacter(BlackboardKey).IsPickingUp = false;
	}

	/// <summary>
	/// swingDirection is picked independently of _turnRight.
	/// </summary>
	private IEnumerator PirouetteCoroutine()
	{
		Blackboard.CharacterBoard myCharacterBoard = Blackboard.GetCharacter(BlackboardKey);
		int swingDirection = 1;

		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			swingDirection = -1;
		}
		_isSwinging = true;

		while (myCharacterBoard.CurrentAttackState == AgentPersonalityParameters.AttackState.Swing)
		{
			// Faces the agent's current side, which changes as the body turns. Repeating this
			// every swing_pirouetteSpeed seconds keeps the agent spinning until the state leaves
			// Swing.
			Face(swingDirection * _cachedTransform.right);
			yield return new WaitForSeconds(personalityParameters.swing_pirouetteSpeed);
		}

		Face(Vector3.zero);
		_isSwinging = false;
	}

	private IEnumerator ReleaseWeaponCoroutine()
	{
		_characterInput.Left.SetGrab(1f);
		yield return null;
		_characterInput.Left.SetGrab(0f);
	}

	private IEnumerator EvadeCoroutine()
	{
		Blackboard.GetCharacter(BlackboardKey).SetStateIsEvading(true);
		if (Blackboard.Table.ContainsKey(IncomingWeaponKey))
		{
			// Crossing the weapon's velocity with up gives a horizontal direction perpendicular to
			// its flight. It is flipped if it points toward the weapon, so the agent sidesteps
			// away from it.
			evadeDirection = Vector3.Cross(Blackboard.Table[IncomingWeaponKey].MyRigidBody.velocity, Vector3.up);
			if (Vector3.Dot(evadeDirection, Blackboard.Table[IncomingWeaponKey].MyTransform.position - _cachedTransform.position) >= 0)
			{
				evadeDirection *= -1f;
			}
			SetMoveDirection(evadeDirection);

			yield return new WaitForEndOfFrame();
			// Waiting one frame first lets FixedUpdate apply the new direction before the dash
			// action is held for 0.5 s.
			_characterInput.Lower.SetAction(1f);

			yield return new WaitForSeconds(0.5f);
			_characterInput.Lower.SetAction(0f);

			yield return new WaitForSeconds(0.5f);
		}
		// If the weapon key is no longer in the table, the evading flag is set and then cleared at
		// once, without moving.
		Blackboard.GetCharacter(BlackboardKey).SetStateIsEvading(false);
	}

	private IEnumerator JumpCoroutine()
	{
		// The jump flag on the Blackboard covers only the one frame the button is held.
		Blackboard.GetCharacter(BlackboardKey).SetStateIsJumping(true);
		JumpButtonDown();
		yield return new WaitForEndOfFrame();
		JumpButtonUp();
		Blackboard.GetCharacter(BlackboardKey).SetStateIsJumping(false);
	}
}
