using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Make no assumptions about what weapon shows up in which hand when grabbing two weapons
/// UNITY_STANDALONE
/// </summary>
class PickupManagerGrabbyHandsV4 : PickupManagerBase
{
	/// <summary>
	/// Items whose pickup trigger the hand is inside; entries are added on touch and removed on
	/// exit.
	/// </summary>
	List<IUsableItemController> m_accessibleItems = new List<IUsableItemController>();
	Task m_reachLeftTask;
	Task m_reachRightTask;
	Task m_reachBothTask;

	bool m_autoDualWield = true;

	/// <summary>
	/// Cleared after a hold splits a dual grip so a further press does not drop both; restored on
	/// press release.
	/// </summary>
	bool m_dropBothAllowed = true;
	/// <summary>
	/// Cleared once a press drops something, so the same press cannot also start a reach; restored
	/// on press release.
	/// </summary>
	bool m_reachAllowed = true;

	const float DoubleGrabSameWeaponWindow = 1f;

	ghv3State m_state;

	float m_actionThreeInput;
	Task m_dropDelayTask;

	public PickupManagerGrabbyHandsV4( IFistManager fistManager ) : base( fistManager )
	{
	}

	public override void GrabInput( CharacterArm side, float value )
	{
		// When action three is held or the hands hold different items, and either hand has a real
		// item, grab input drives the hold path instead.
		if (m_actionThreeInput > 0 || ItemLeft != ItemRight)
		{
			if ((ItemRight != null && ItemRight.HeldType != HeldType.Hand) ||
				(ItemLeft != null && ItemLeft.HeldType != HeldType.Hand))
			{
				if (value > 0.01f) GrabHeld( side ); // value > 0.01f
				else GrabHoldReleased( side );
				return;
			}
		}

		if (value > 0.01f) // button down
		{
			bool grabActiveSide = ((side == CharacterArm.Left)) ? PressGrabActiveLeft : PressGrabActiveRight;
			// Press handling runs once per press, on its first down event.
			if (!grabActiveSide) // It's just down. There are two types of down events - a click and a button down.
			{
				if ((side == CharacterArm.Left))
				{
					PressGrabActiveLeft = true;
				}
				else
				{
					PressGrabActiveRight = true;
				}
				GrabPressed( side );
			}
		}
		else // Button up
		{
			// Every release resets the press path, even for the side that did not start it.
			GrabPressReleased();
			if ((side == CharacterArm.Left))
			{
				PressGrabActiveLeft = false;
				HoldGrabActiveLeft = false;
			}
			else
			{
				PressGrabActiveRight = false;
				HoldGrabActiveRight = false;
			}
		}
	}

	public override void ActionThreeInput( float value )
	{
		m_actionThreeInput = value;
	}

	public override void ItemPickupTouched( IUsableItemController value )
	{
		m_accessibleItems.Add( value );
	}

	public override void ItemPickupExited( IUsableItemController value )
	{
		m_accessibleItems.Remove( value );
	}

	public override void DestroyImmediately()
	{
		if (m_reachLeftTask != null) m_reachLeftTask.Stop();
		if (m_reachRightTask != null) m_reachRightTask.Stop();
		if (m_reachBothTask != null) m_reachBothTask.Stop();
	}

	protected override void HandlePickupItemTooFast( CharacterArm side )
	{
		if (side == CharacterArm.Both)
		{
			DetachItem( side, soundPlay: true );
			return;
		}

		IUsableItemController tempOtherItem = ((side == CharacterArm.Left)) ? ItemRight : ItemLeft;
		if (tempOtherItem != null && tempOtherItem.HeldType != HeldType.Hand)
		{
			PickupItem( side, tempOtherItem, soundPlay: true );
		}
		else
		{
			DetachItem( side, soundPlay: true );

			if (tempOtherItem == null) Debug.LogError( "HandlePickupItemTooFast. Other weapon null..." );
		}
	}

	protected override void HandlePickupItemTooFar( CharacterArm side )
	{
		// Drop whatever is in the other hand as well.
		if (m_state == ghv3State.PickupSingle)
		{
			if (side == CharacterArm.Left)
			{
				if (ItemRight == ItemPickupLeft.Item)
				{
					// Apparently this function is called on the right arm as well as the left. That's weird.
					DetachItem( CharacterArm.Right, soundPlay: true );
				}
				DetachItem( CharacterArm.Left, soundPlay: true );
			}
			else if (side == CharacterArm.Right)
			{
				if (ItemLeft == ItemPickupRight.Item)
				{
					DetachItem( CharacterArm.Left, soundPlay: true );
				}
				DetachItem( CharacterArm.Right, soundPlay: true );
			}
		}
		else if (m_state == ghv3State.PickupDualToSingle)
		{
			// Do nothing
		}
		else if (m_state == ghv3State.PickupSingleToDual)
		{
			// Drop the item that hasn't picked up yet, then pick up the other hand item.
#pragma warning disable
			if (side == CharacterArm.Both) Debug.LogError( "!!!! NOT EXPECTING THIS TO BE 'BOTH'" );
			if (side == CharacterArm.Left)
			{
				DetachItem( CharacterArm.Left, soundPlay: false ); // Prevent destroy.
				if (ItemRight != null && ItemRight.HeldType != HeldType.Hand) PickupItem( CharacterArm.Left, ItemRight, soundPlay: true );
				else Debug.LogError( "! Grave mistake. HandlePickupItemTooFar when going from single to dual. Expected RightItem to be not null and not hand. " + (ItemRight != null ? ItemRight.MyItemType.ToString() : "null") );
			}
			else if (side == CharacterArm.Right)
			{
				DetachItem( CharacterArm.Right, soundPlay: false ); // Prevent destroy.
				if (ItemLeft != null && ItemLeft.HeldType != HeldType.Hand) PickupItem( CharacterArm.Right, ItemLeft, soundPlay: true );
				else Debug.LogError( "! Grave mistake. HandlePickupItemTooFar when going from single to dual. Expected LeftItem to be not null and not hand. " + (ItemLeft != null ? ItemLeft.MyItemType.ToString() : "null") );
			}
#pragma warning restore
		}
	}

	/// <summary>
	/// Empty hands reach with both; otherwise a press drops the shared item or this side's item.
	/// </summary>
	void GrabPressed( CharacterArm side )
	{
		// Did we press down? Reach for item.
		if (m_reachAllowed && !HandOpenRight && ItemRight != null && ItemRight.HeldType == HeldType.Hand &&
			!HandOpenLeft && ItemLeft != null && ItemLeft.HeldType == HeldType.Hand)
		{
			HandOpenRight = true;
			HandOpenLeft = true;
			ReachForItem( CharacterArm.Both );
		}
		else if (m_dropBothAllowed) // If something is already held
		{
			m_reachAllowed = false;
			// The same item in both hands (including both bare) is dropped from both at once.
			if (ItemLeft == ItemRight)
			{
				m_state = ghv3State.DropSingle;
				DetachItem( CharacterArm.Both, soundPlay: true ); // Drop
			}
			else if (side == CharacterArm.Left)
			{
				// Drop item in hand, regardless of held type, and don't auto-dual-wield
				DetachItem( CharacterArm.Left, soundPlay: true );
			}
			else
			{
				// Drop item in hand, regardless of held type, and don't auto-dual-wield
				DetachItem( CharacterArm.Right, soundPlay: true );
			}
		}
	}

	void GrabHeld( CharacterArm side )
	{
		//if we've already got an item pick up the second..and do nothing if there isn't one
		bool handOpenSide = (side == CharacterArm.Left) ? HandOpenLeft : HandOpenRight;
		IUsableItemController tempItemSide = (side == CharacterArm.Left) ? ItemLeft : ItemRight;
		IUsableItemController tempOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;

		//If you're not already trying to pickup an item before the pickup button is held, and there's an item on your arm
		if (!handOpenSide && tempItemSide != null && tempItemSide.HeldType != HeldType.Hand)
		{
			// Shared item: this hand lets go and reaches for a second item.
			if (ItemRight == ItemLeft)
			{
				DetachItem( side, soundPlay: false );
#pragma warning disable
				if (side == CharacterArm.Left)
				{
					HandOpenLeft = true;
				}
				else
				{
					HandOpenRight = true;
				}
#pragma warning restore
				ReachForItem( side );
			}
			else if (tempOtherItem != null)
			{
				//You're already holding two items and try to raise one. It can't go anywhere and you've already released - > drop

				m_dropBothAllowed = false;
				// Two different items: this side drops its item and takes the other hand's, and a
				// drop-both press is blocked until release.
				DetachItem( side, soundPlay: false );
				m_state = ghv3State.PickupDualToSingle;
				if (tempOtherItem.HeldType != HeldType.Hand) PickupItem( side, tempOtherItem, soundPlay: true );
			}
		}
	}
	// ON PRESS RELEASED
	public void GrabPressReleased()
	{
		// Re-enables both actions that a press or hold may have blocked.
		m_dropBothAllowed = true;
		m_reachAllowed = true;

		if (HandOpenLeft && HandOpenRight)
		{
			StopReach( CharacterArm.Both ); // Don't reach for something you already released your grip on.

			// Pickup
			// Can do this so fast... weapons (backless) pickup, but handtarget isn't full yet. So we can just pick it up twice.
			bool currentTargetsSame = CurrentHandTargetLeft != null && CurrentHandTargetLeft == CurrentHandTargetRight;
			if (currentTargetsSame &&
				CurrentHandTargetLeft != ItemLeft && CurrentHandTargetRight != ItemRight &&
				CurrentHandTargetLeft.CheckIfPickupAllowed( Character ))
			{
				m_state = ghv3State.PickupSingle;
				PickupItem( CharacterArm.Both, CurrentHandTargetRight, soundPlay: false );
			}

			// Reset hand target
			HandOpenLeft = false;
			_whenHandOpenLeft.OnNext( HandOpenLeft );

			HandOpenRight = false;
			_whenHandOpenRight.OnNext( HandOpenRight );
		}
	}

	// ON HOLD RELEASED
	public void GrabHoldReleased( CharacterArm side )
	{
		bool handOpenSide = (side == CharacterArm.Left) ? HandOpenLeft : HandOpenRight;
		IUsableItemController tempItemSide = (side == CharacterArm.Left) ? ItemLeft : ItemRight;
		IUsableItemController tempOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;
		IUsableItemController tempTargetSide = (side == CharacterArm.Left) ? CurrentHandTargetLeft : CurrentHandTargetRight;

		// Pickup
		if (handOpenSide)
		{
			StopReach( side );

			// Both hands on same item. Pickup that one.
			if (tempTargetSide != null &&
				tempTargetSide != tempItemSide &&
				tempTargetSide.CheckIfPickupAllowed( Character ))
			{
				m_state = ghv3State.PickupSingleToDual;
				PickupItem( side, tempTargetSide, soundPlay: false );
				if (side == CharacterArm.Left) HandOpenLeft = false;
				else HandOpenRight = false;
			}
			else if (tempOtherItem != null && tempOtherItem.HeldType != HeldType.Hand)
			{
				// pick up original item if there is one
				PickupItem( side, tempOtherItem, soundPlay: true );
				if (side == CharacterArm.Left) HandOpenLeft = false;
				else HandOpenRight = false;
			}
		}
	}

	/// <summary>
	/// Both hands are dereferenced; the caller must ensure each hand holds an item.
	/// </summary>
	void DoSecondWeaponRelease( CharacterArm side, IUsableItemController tempOtherSideItem ) // Hold released + isn't holding the other weapon at the time.
	{
		this.ItemLeft.IgnoreCollisionForTime( this.ItemRight.MyCollider, 0.5f );
		this.ItemRight.IgnoreCollisionForTime( this.ItemLeft.MyCollider, 0.5f );
		m_dropDelayTask = new Task( DropDelaySoItemsCanPhysicsIgnore( side, tempOtherSideItem ), autoStart: true ); // If we try to pickup two items at once, physics collision has a hardfit.
	}

	/// <summary>
	/// Waits one fixed step and one frame so collision ignores take effect before detaching.
	/// </summary>
	IEnumerator DropDelaySoItemsCanPhysicsIgnore( CharacterArm side, IUsableItemController tempOtherSideItem )
	{
		// collider needs to be ignored until it has left the trigger.
		// The trigger might take a frame to get full control of the weapon, because of this.
		// Wait until it's on kinematic
		yield return new WaitForFixedUpdate();
		yield return null;
		DetachItem( side, soundPlay: false );
		m_state = ghv3State.PickupDualToSingle;
		PickupItem( side, tempOtherSideItem, soundPlay: true );
	}

	void ReachForItem( CharacterArm side )
	{
		if (side == CharacterArm.Both) // Both hands reach for items
		{
			if (m_reachBothTask == null)
			{
				m_reachBothTask = new Task( ReachForItemRoutine( CharacterArm.Both ), autoStart: true );
			}
		}
		else if (side == CharacterArm.Left)
		{
			if (m_reachLeftTask == null)
			{
				m_reachLeftTask = new Task( ReachForItemRoutine( CharacterArm.Left ), autoStart: true );
			}
		}
		else if (side == CharacterArm.Right)
		{
			if (m_reachRightTask == null)
			{
				m_reachRightTask = new Task( ReachForItemRoutine( CharacterArm.Right ), autoStart: true );
			}
		}
	}

	/// <summary>
	/// A running Both reach is stopped first, regardless of the side passed.
	/// </summary>
	void StopReach( CharacterArm side )
	{
		if (m_reachBothTask != null)
		{
			m_reachBothTask.Stop();
			m_reachBothTask = null;
		}
		else if (side == CharacterArm.Left && m_reachLeftTask != null)
		{
			m_reachLeftTask.Stop();
			m_reachLeftTask = null;
		}
		else if (side == CharacterArm.Right && m_reachRightTask != null)
		{
			m_reachRightTask.Stop();
			m_reachRightTask = null;
		}
	}

	IEnumerator ReachForItemRoutine( CharacterArm side )
	{
		IItemPickup tempOtherItemPickup = (side == CharacterArm.Left) ? ItemPickupRight : ItemPickupLeft;
		if (side == CharacterArm.Both)
		{
			while (Character.Statistics.Alive && HandOpenRight && HandOpenLeft)
			{
				if (m_accessibleItems.Count > 0)
				{
					DoClosestItemCalc( side, null );
				}
				else
				{
					// Each side falls back to its held item separately, so one hand already on its
					// item does not block the other.
					if (CurrentHandTargetLeft != ItemLeft)
					{
						HandleNoAccessibleItems( CharacterArm.Left );
					}
					if(CurrentHandTargetRight != ItemRight)
					{
						HandleNoAccessibleItems( CharacterArm.Right );
					}
				}

				yield return null;
			}
		}
		else
		{
			while (Character.Statistics.Alive && ((side == CharacterArm.Left && HandOpenLeft) || (side == CharacterArm.Right && HandOpenRight)))
			{
				IUsableItemController tempHeldOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;
				// An item the other hand began picking up under 1 s ago is preferred over anything
				// in range.
				if (tempHeldOtherItem != null && tempHeldOtherItem.HeldType == default(HeldType) &&
					tempOtherItemPickup.TimeItemPickupStarted > Time.time - DoubleGrabSameWeaponWindow)
				{
					if (side == CharacterArm.Left)
					{
						_whenHandTargetChangeLeft.OnNext( tempHeldOtherItem.HandConnectionLeft );
						CurrentHandTargetLeft = tempHeldOtherItem;
					}
					else
					{
						_whenHandTargetChangeRight.OnNext( tempHeldOtherItem.HandConnectionRight );
						CurrentHandTargetRight = tempHeldOtherItem;
					}
				}
				else if (m_accessibleItems.Count > 0)
				{
					DoClosestItemCalc( side, tempHeldOtherItem );
				}
				else if ((side == CharacterArm.Left && CurrentHandTargetLeft != ItemLeft) ||
						 (side == CharacterArm.Right && CurrentHandTargetRight != ItemRight))
				{
					HandleNoAccessibleItems( side );
				}
				yield return null;
			}
		}
		if (side == CharacterArm.Both) m_reachBothTask = null;
		else if (side == CharacterArm.Left) m_reachLeftTask = null;
		else m_reachRightTask = null;
	}

	/// <summary>
	/// Score is angle from view direction times distance; example: 10 degrees at 2 m scores 20 and
	/// beats 5 degrees at 5 m scoring 25.
	/// </summary>
	void DoClosestItemCalc( CharacterArm side, IUsableItemController tempHeldOtherItem )
	{
		IUsableItemController closestWeapon = null;
		float distanceFromCenter;
		float val;

		bool otherIsAComponent = false;
		closestWeapon = null;
		distanceFromCenter = 9001;

		for (int i = 0; i < m_accessibleItems.Count; i++)
		{
			if (m_accessibleItems[i] != tempHeldOtherItem)
			{
				if (View == null) Debug.Log( "View null" );
				if (View.MyTransform == null) Debug.Log( "View.MyTransform null" );

				// Grab closest to looking direction & position;
				val = Vector3.Angle( View.MyTransform.forward, m_accessibleItems[i].MyTransform.position - View.MyTransform.position );
				// how close am I to that accessible item? Penalize if looking at a component that's far away
				val = val * Vector3.Distance( View.MyTransform.position, m_accessibleItems[i].MyTransform.position );
				if (val < distanceFromCenter)
				{
					distanceFromCenter = val;
					closestWeapon = m_accessibleItems[i];
				}
			}
			else if (m_accessibleItems[i] == tempHeldOtherItem && m_accessibleItems.Count == 1) // I'm accessible, but it's the same item I want to leave behind
			{
				// If there's only one item, don't autodual wield by dropping the item I'm leaving behind. It should count as accessible.
				// Basically there's four cases
				// Grabbing with 0 items accessible
				// Grabbing with 1 item accessible
				// Grabbing with > 1 item accessible
				// Grabbing when you are just leaving the accessible area for the item.
				closestWeapon = m_accessibleItems[i];
			}
			else
			{
				// The other hand's item is in range alongside others.
				otherIsAComponent = true;
			}
		}
		if (closestWeapon == null)
		{
			if (otherIsAComponent)
			{
				// With no other candidate, fall back to the other hand's item so both hands share
				// it.
				if (m_autoDualWield)
				{
					closestWeapon = tempHeldOtherItem;
				}
			}
		}
		if (closestWeapon != null)
		{
			if (side == CharacterArm.Left || side == CharacterArm.Both)
			{
				_whenHandTargetChangeLeft.OnNext( closestWeapon.HandConnectionLeft );

				CurrentHandTargetLeft = closestWeapon;
			}
			if (side == CharacterArm.Right || side == CharacterArm.Both)
			{
				_whenHandTargetChangeRight.OnNext( closestWeapon.HandConnectionRight );

				CurrentHandTargetRight = closestWeapon;
			}
		}
	}

	void HandleNoAccessibleItems( CharacterArm side )
	{
		if (side == CharacterArm.Left || side == CharacterArm.Both)
		{
			if (ItemLeft != null)
			{
				_whenHandTargetChangeLeft.OnNext( ItemLeft.HandConnectionLeft );

				CurrentHandTargetLeft = ItemLeft;
			}
		}
		if (side == CharacterArm.Right || side == CharacterArm.Both)
		{
			if (ItemRight != null)
			{
				_whenHandTargetChangeRight.OnNext( ItemRight.HandConnectionRight );

				CurrentHandTargetRight = ItemRight;
			}
		}
	}

	/// <summary>
	/// Closes both hands; open reach loops stop next frame since they test these flags.
	/// </summary>
	public void GrabHoldAutoThrowReset()
	{
		HandOpenLeft = false;
		HandOpenRight = false;
	}
}
