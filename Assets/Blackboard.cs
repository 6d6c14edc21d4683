/*
 * Keeps a process-wide registry of characters and items that AI code reads and updates. Each entry
 * is a Board in Table, keyed by its GameObject's hash code. The key is also appended to
 * CharacterKeys or ItemKeys so searches can walk one kind without scanning the whole table. Add
 * must run before any getter or setter for that key, and Remove takes the key out of both the
 * table and its list. CharacterBoard carries each agent's state flags, held weapons and latest
 * utility scores with their targets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class Blackboard
{
	public static void RemoveCharacter(int blackboardKey)
	{
		// Removes from both the table and the key list so searches never meet a key whose board is
		// gone.
		Table.Remove(blackboardKey);
		_characterKeys.Remove(blackboardKey);
	}

	public static void RemoveItem(int blackboardKey)
	{
		Table.Remove(blackboardKey);
		_itemKeys.Remove(blackboardKey);
	}

	/// <summary>
	/// The key must be present and hold an ItemBoard; a missing key throws KeyNotFoundException and
	/// a character board throws InvalidCastException. The same applies to the other item setters
	/// below.
	/// </summary>
	public static void ItemPickedUp(int blackboardKey, int ownerKey)
	{
		((ItemBoard)Table[blackboardKey]).isHeld = true;
		((ItemBoard)Table[blackboardKey]).ownerID = ownerKey;
	}

	public static void ItemDropped(int blackboardKey)
	{
		((ItemBoard)Table[blackboardKey]).isHeld = false;
	}
	public static void ItemCleave(int blackboardKey, bool value)
	{
		((ItemBoard)Table[blackboardKey]).isCleaving = value;
	}
	public static void SetWeaponType(int blackboardKey, ItemType type)
	{
		((ItemBoard)Table[blackboardKey]).itemType = type;
	}

	public static Vector3 GetPosition(int key)
	{
		return Table[key].MyTransform.position;
	}


	/// <summary>
	/// The list is readonly, but callers receive the same instance through CharacterKeys and can
	/// change it.
	/// </summary>
	private static readonly List<int> _characterKeys = new List<int>();

	public static List<int> CharacterKeys
	{
		get {return _characterKeys;}
	}
	
	private static readonly List<int> _itemKeys = new List<int>();
	
	public static List<int> ItemKeys
	{
		get {return _itemKeys;}
	}

	public static int AddCharacter(GameObject newCharacter, Rigidbody characterRigidbody, bool isAlive, bool isHuman = true)
	{
		// Registering the same GameObject twice gives the same key, and Table.Add then throws
		// ArgumentException.
		int key = newCharacter.GetHashCode();
		        
		_characterKeys.Add(key);
		Table.Add(key, new CharacterBoard(newCharacter.transform, characterRigidbody, isHuman, isAlive));

		return key;
	}
	
	public static int AddItem(GameObject newItem, Rigidbody itemRigidbody)
	{
		int key = newItem.GetHashCode();

		_itemKeys.Add(key);
		Table.Add(key, new ItemBoard(newItem.transform, itemRigidbody));
		return key;
	}

	
	public static CharacterBoard GetCharacter(int key)
	{
		// An exact type check, so only CharacterBoard entries are returned and any other board
		// gives null.
		if(Table.ContainsKey(key)&& Table[key].GetType() == typeof(CharacterBoard))
			return Table[key] as CharacterBoard;
		
		return null;
	}

	public static Transform GetCharacterTargetTransform(int key)
	{
		// Assumes the key is present and is a character; a missing key throws, and any other board
		// makes character null.
		CharacterBoard character = Table[key] as CharacterBoard;
		if(character.HasTarget())
		{
			// Looks up whichever target the current destination state points at: a weapon, a chase
			// target or a runaway target.
			return Table[character.GetCurrentDestinationTargetID()].MyTransform;
		}
		
		return null;
	}

	public static ItemBoard GetItem(int key)
	{
		// The as-cast turns a character key into null as well as a missing key.
		if(Table.ContainsKey(key))
			return Table[key] as ItemBoard;
		
		return null;
	}

	
	/// <summary>
	/// Shared by all agents and holding both kinds of board; the key lists above say which kind a
	/// key is.
	/// </summary>
	public static Dictionary<int, Board> Table = new Dictionary<int, Board>();


	/// <summary>
	/// Returns Vector3.zero when the key is not a character or the character has no current target.
	/// </summary>
	public static Vector3 GetCharacterTargetPosition(int key)
	{
		if(GetCharacter(key) != null)
		{
			Transform t = GetCharacterTargetTransform(key);
			if(t != null)
			{
				// Leads the target by one second of its velocity. A target at (0, 0, 10) moving at
				// (2, 0, 0) gives (2, 0, 10).
				if(GetCharacter(key).InterceptTarget)
					return t.position + Table[GetCharacter(key).GetCurrentDestinationTargetID()].MyRigidBody.velocity;
				else
					return t.position;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// The common part of every entry: a transform for positions and a rigidbody for velocity.
	/// </summary>
	public abstract class Board
	{
		public Transform MyTransform;
		public Rigidbody MyRigidBody;
		public Board(Transform boardTransform, Rigidbody boardRigidbody)
		{
			MyTransform = boardTransform;
			MyRigidBody = boardRigidbody;
		}
		
	}
	
	public class ItemBoard : Board
	{
		public bool isHeld = false;
		public int ownerID;
		public ItemType itemType = ItemType.None;
		public bool isCleaving;
		public ItemBoard(Transform newItemTransform, Rigidbody newItemRigidbody):base(newItemTransform, newItemRigidbody)
		{
		}
	}

	/// <summary>
	/// Slot indices are SLOT_MAIN and SLOT_SECONDARY, and every slot array has length 2, so any
	/// other slot throws IndexOutOfRangeException.
	/// </summary>
	public class CharacterBoard : Board
	{
		public const int SLOT_MAIN = 0;
		public const int SLOT_SECONDARY = 1;

		public bool IsHuman {get; private set;}
		public bool IsAttacking { get; private set;}
		public bool IsRunning { get; private set;}
		public bool IsAlive  { get; private set;}
		public bool IsEvading { get; private set;}
		public bool IsJumping { get; private set;}
		public bool IsPickingUp { get; set; }
		public AgentPersonalityParameters.DestinationState CurrentDestinationState { get; private set;}
		public AgentPersonalityParameters.AttackState CurrentAttackState { get; private set;}
		public bool IsPirouetting { get {return _isPirouetting;}}
		public bool IsStabbing { get{return _isStabbing;} set{_isStabbing = value;}}
		public bool IsPunching { get{return _isPunching;} set{_isPunching = value;}}
		/// <summary>
		/// Set from Time.time, unlike the other timers here, which use Time.timeSinceLevelLoad, so
		/// compare it with Time.time.
		/// </summary>
		public float AttackStartTime { get{return _attackStartTime;}}
		public bool InterceptTarget { get{return _interceptTarget;}set{_interceptTarget = value;}}
		public float WeaponUtiltyValue { get; private set;}
		public int TargetWeaponID { get; private set;}
		public int PunchTargetPlayerID { get; private set;}
		public int StabTargetPlayerID { get; private set;}
		public int SwingTargetPlayerID { get; private set;}
		public int ChaseTargetPlayerID { get; private set;}
		public int ThrowTargetID { get; private set;}
		public float ChaseTargetUtilityValue { get; private set;}
		public float StabUtilityValue { get; private set;}
		public float SwingUtilityValue { get; private set;}
		public float ThrowUtilityValue { get; private set;}
		public float PunchUtilityValue { get; private set;}
		public int RunFromTargetID  { get; private set;}
		public float RunFromTargetUtilityValue  { get; private set;}
		private bool _isStabbing;
		private bool _isPunching;
		private float _attackStartTime;
		private float _pirouetteStartTime;
		private float _evadeStartTime;
		private bool _isPirouetting;
		private float _dislodgeDropTime;

		private ItemType[] heldItemTypes = new ItemType[2]; 
		private int[] itemIDs = new int[2];
		/// <summary>
		/// Starts at float.MinValue, so time since pickup is enormous until a weapon is actually
		/// picked up.
		/// </summary>
		public float[] itemPickupTimes = new float[2];
		private bool _interceptTarget = true;
		
		/// <summary>
		/// Running and attacking exclude each other: starting to run clears attacking, and
		/// SetStateIsAttacking(true) clears running.
		/// </summary>
		public void SetStateIsRunning(bool state)
		{
			IsRunning = state;
			if(state)
			{
				IsAttacking = false;
			}
		}

		/// <summary>
		/// Clears pirouette, jump, run and attack before arming the timer, so the character holds
		/// no action state while dislodged.
		/// </summary>
		public void SetDislodgeTime(float minTime, float maxTime)
		{
			SetStateIsPirouetting(false);
			SetStateIsJumping(false);
			SetStateIsRunning(false);
			SetStateIsAttacking(false);
			// A random delay between minTime and maxTime from now. For example, min 1 and max 3 at
			// level time 20 gives a drop time between 21 and 23.
			_dislodgeDropTime = UnityEngine.Random.Range(minTime, maxTime) + Time.timeSinceLevelLoad;
		}

		public void SetStateIsPirouetting(bool state)
		{
			if(state)
			{
				_pirouetteStartTime = Time.timeSinceLevelLoad;
			}
			_isPirouetting = state;
		}

		public float GetPirouetteStartTime()
		{
			return _pirouetteStartTime;
		}

		public void SetStateIsAttacking(bool state)
		{
			IsAttacking = state;
			// The start time is reset on both true and false, so after a stop it marks when the
			// attack ended.
			_attackStartTime = Time.time;
			if(state)
			{
				IsRunning = false;
			}
			else {
				// Ending an attack also ends any stab or punch flagged during it.
				_isPunching = false;
				_isStabbing = false;
			}
		}

		public void SetStateIsEvading(bool state)
		{
			IsEvading = state;
		}

		

		public CharacterBoard(Transform newCharacterTransform, Rigidbody newCharacterRigidbody, bool isHuman, bool isAlive):base(newCharacterTransform, newCharacterRigidbody)
		{
			heldItemTypes[0] = ItemType.None;
			heldItemTypes[1] = ItemType.None;

			IsHuman = isHuman;
			IsAlive = isAlive;
			IsEvading = false;
			// Item IDs stay at 0 until SetHeldWeapon fills a slot.
			itemPickupTimes[0] = float.MinValue;
			itemPickupTimes[1] = float.MinValue;
		}
		public void SetHeldWeapon(ItemType type, int weaponID, int slot)
		{

			itemIDs[slot] = weaponID;
			heldItemTypes[slot] = type;
			itemPickupTimes[slot] = Time.timeSinceLevelLoad;

		}
		public bool IsHeldWeaponCleaved(int slot)
		{
			if(HoldingWeapon(slot))
			{
				// The item must still be on the Blackboard; GetItem returning null here throws
				// NullReferenceException.
				if(Blackboard.GetItem(itemIDs[slot]).isCleaving)
				{
					return true;
				}
			}

			return false;
		}
		
		public void UpdateWeaponUtility(float weight, int id)
		{
			WeaponUtiltyValue = weight;
			TargetWeaponID = id;
		}
		public void UpdateChasePlayerUtility(float weight, int id)
		{
			ChaseTargetPlayerID  = id;
			ChaseTargetUtilityValue = weight;
		}
		public void SetStateIsJumping(bool state)
		{
			IsJumping = state;
		}
		public bool CanEvade(float coolDownTime)
		{
			// The evade start time starts at 0, so the first evade is allowed once level time
			// reaches the cooldown. With a cooldown of 2 after StartEvadeTimer at 10, the check is
			// false at 11.5 and true from 12.
			if(!IsEvading && Time.timeSinceLevelLoad - _evadeStartTime >= coolDownTime)
			{
				return true;
			}
			else
				return false;
		}
		public bool HasTarget()
		{
			// Unity's == null also treats a destroyed transform as null, so a target whose object
			// was destroyed counts as no target.
			return Blackboard.Table.ContainsKey(GetCurrentDestinationTargetID()) && Blackboard.Table[GetCurrentDestinationTargetID()].MyTransform != null;
		}
		public bool HoldingWeapon(int slot)
		{
			// True when the slot's item type shares any bit with the ItemTypeExtension.weaponTypes
			// mask, so None and non-weapon types give false.
			return ((int)heldItemTypes[slot] & (int)ItemTypeExtension.weaponTypes) > 0;
		}
		public void StartEvadeTimer()
		{
			_evadeStartTime = Time.timeSinceLevelLoad;
		}
		public bool CheckDislodgeTime()
		{
			// Stays true until level time passes the drop time set by SetDislodgeTime, and is
			// false before any dislodge has been set.
			if(_dislodgeDropTime >= Time.timeSinceLevelLoad)
			{
				return true;
			}
			else
				return false;
		}
		public void UpdateRunawayUtility(float utility, int characterID)
		{
			RunFromTargetID = characterID;
			RunFromTargetUtilityValue = utility;
		}
		public void UpdatePunchUtility(float utility, int targetId)
		{
			PunchUtilityValue = utility;
			PunchTargetPlayerID = targetId;
		}
		public void UpdateDestinationState(AgentPersonalityParameters.DestinationState state)
		{
			CurrentDestinationState = state;
		}
		public void UpdateAttackState(AgentPersonalityParameters.AttackState state)
		{
			CurrentAttackState = state;
		}
		public void UpdateStabUtility(float utility, int targetId)
		{
			StabUtilityValue = utility;
			StabTargetPlayerID = targetId;
		}
		public void UpdateSwingUtility(float utility, int targetId)
		{
			SwingUtilityValue = utility;
			SwingTargetPlayerID = targetId;
		}
		public void UpdateThrowUtility(float utility, int targetId)
		{
			ThrowUtilityValue = utility;
			ThrowTargetID = targetId;
		}
		public int GetCurrentDestinationTargetID()
		{
			// Matches exact enum values only, so None or a combination of flags falls to the
			// default.
			switch (CurrentDestinationState)
			{
				case AgentPersonalityParameters.DestinationState.Runaway:
					return RunFromTargetID;
				case AgentPersonalityParameters.DestinationState.ChasePlayer:
					return ChaseTargetPlayerID;
				case AgentPersonalityParameters.DestinationState.GetWeapon:
					return TargetWeaponID;
				default:
					// int.MinValue stands for no destination, and HasTarget looks it up in the
					// table like any other key.
					return int.MinValue;
			}
		}
		public ItemType GetHeldItemType(int slot)
		{
			return heldItemTypes[slot];
		}
		public float GetItemPickupTime(int slot)
		{
			return itemPickupTimes[slot];
		}
		public int GetItemID(int slot)
		{
			return itemIDs[slot];
		}
		
	}

}
