using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Make no assumptions about what weapon shows up in which hand when grabbing two weapons
/// UNITY_STANDALONE
/// </summary>
class PickupManagerGrabbyHandsV3 : PickupManagerBase
{
	/// <summary>
	/// Items whose pickup trigger the hand is inside; entries are added on touch and removed on
	/// exit, so an item touched twice is listed twice.
	/// </summary>
	List<IUsableItemController> m_accessibleItems = new List<IUsableItemController>();
	Task m_reachLeftTask;
	Task m_reachRightTask;
	Task m_reachBothTask;

	bool m_autoDualWield = true;

	/// <summary>
	/// Time.timeSinceLevelLoad at the first down event of each side's press, used to tell a click
	/// from a hold.
	/// </summary>
	float m_currentGrabStartTimeLeft;
	float m_currentGrabStartTimeRight;
	/// <summary>
	/// An open hand may target the item the other hand began picking up within the last second.
	/// </summary>
	const float DoubleGrabSameWeaponWindow = 1f;
	/// <summary>
	/// A press counts as a hold once it lasts longer than this many seconds.
	/// </summary>
	const float GrabHoldStartTime = 0.5f;
	
	ghv3State m_state;

	public PickupManagerGrabbyHandsV3( IFistManager fistManager ) : base( fistManager )
	{
	}

	public override void GrabInput( CharacterArm side, float value )
	{
		if (value > 0.01f) // button down
		{
			// Value above 0.01 is a press; value arrives every frame while held, so this flag
			// marks whether the press already started.
			bool grabActiveSide = ((side == CharacterArm.Left)) ? PressGrabActiveLeft : PressGrabActiveRight;

			float currentGrabStartTimeSide = ((side == CharacterArm.Left)) ? m_currentGrabStartTimeLeft : m_currentGrabStartTimeRight;
			// The other hand's item, not this side's, decides whether a long press becomes a hold.
			IUsableItemController prevItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;

			if (!grabActiveSide) // It's just down. There are two types of down events - a click and a button down.
			{
				if ((side == CharacterArm.Left)) m_currentGrabStartTimeLeft = Time.timeSinceLevelLoad;
				else m_currentGrabStartTimeRight = Time.timeSinceLevelLoad;
				
				if ((side == CharacterArm.Left)) PressGrabActiveLeft = true;
				else PressGrabActiveRight = true;
				// Re-read after setting, so a press that just began compares against the current
				// time and is not a hold yet.
				currentGrabStartTimeSide = (side == CharacterArm.Left) ? m_currentGrabStartTimeLeft : m_currentGrabStartTimeRight;
			}

			// A hold starts if the other hand holds a real item and the press is past 0.5 s, or if
			// each hand holds a different real item; example: pressed at 3.0 s, at 3.6 s 3.0 + 0.5
			// < 3.6 so it is a hold.
			if (prevItem != null && prevItem.HeldType != HeldType.Hand && currentGrabStartTimeSide + GrabHoldStartTime < Time.timeSinceLevelLoad ||
				ItemLeft != ItemRight && ItemLeft != null && ItemLeft.HeldType != HeldType.Hand && ItemRight != null && ItemRight.HeldType != HeldType.Hand)
			{
				if ((side == CharacterArm.Left)) HoldGrabActiveLeft = true;
				else HoldGrabActiveRight = true;
				GrabHeld( side );
			}
			else
			{
				GrabPressed();
			}
		}
		else // Button up
		{
			// A release after a hold takes the hold path; otherwise the press path. Both flags are
			// cleared afterward for this side only.
			bool holdGrabActiveSide;
			holdGrabActiveSide = ((side == CharacterArm.Left)) ? HoldGrabActiveLeft : HoldGrabActiveRight;
			if (holdGrabActiveSide)
			{
				GrabHoldReleased( side );
			}
			else
			{
				GrabPressReleased();
			}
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

	/// <summary>
	/// With Both the item is dropped; with one side the hand takes back the other hand's item if it
	/// holds one.
	/// </summary>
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

			// Only logs when the other hand is empty; a bare hand (HeldType.Hand) is dropped
			// silently.
			if (tempOtherItem == null) Debug.LogError( "HandlePickupItemTooFast. Other weapon null..." );
		}
	}

	/// <summary>
	/// What to undo depends on m_state, which the last pickup or drop step set.
	/// </summary>
	protected override void HandlePickupItemTooFar( CharacterArm side )
	{
		// Drop whatever is in the other hand as well.
		if (m_state == ghv3State.PickupSingle)
		{
			if (side == CharacterArm.Left)
			{
				// If the other hand shares this item, drop it there too so no hand keeps half of a
				// two-handed grip.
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
				// Detaching without sound before regrabbing the other hand's item, so this hand
				// ends up sharing that item.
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
	/// Starts a two-handed reach only when both hands are closed and empty (holding the Hand type).
	/// </summary>
	void GrabPressed()
	{
		// Did we press down? Reach for item.

		if (!HandOpenRight && ItemRight != null && ItemRight.HeldType == HeldType.Hand &&
			!HandOpenLeft && ItemLeft != null && ItemLeft.HeldType == HeldType.Hand)
		{
			HandOpenRight = true;
			HandOpenLeft = true;
			ReachForItem( CharacterArm.Both );


		}
	}

	void GrabHeld( CharacterArm side )
	{
		//if we've already got an item pick up the second..and do nothing if there isn't one
		bool handOpenSide = (side == CharacterArm.Left) ? HandOpenLeft : HandOpenRight;
		IUsableItemController tempItemSide = (side == CharacterArm.Left) ? ItemLeft : ItemRight;

		// Only splits a shared item: releasing one hand from it and reaching with that hand for a
		// second item.
		if (!handOpenSide && tempItemSide != null && tempItemSide.HeldType != HeldType.Hand &&
			ItemRight == ItemLeft)
		{
			DetachItem( side, soundPlay: false );
			if (side == CharacterArm.Left)
			{
				HandOpenLeft = true;
			}
			else
			{
				HandOpenRight = true;
			}
			ReachForItem( side );
		}
	}
	// Grip out, button down, then release button
	public void GrabPressReleased()
	{
		// Both hands closed: a short press drops a shared two-handed item.
		if (!HandOpenLeft && !HandOpenRight)
		{
			if (ItemLeft != null && ItemLeft == ItemRight && ItemLeft.HeldType != HeldType.Hand)
			{
				m_state = ghv3State.DropSingle;
				DetachItem( CharacterArm.Both, soundPlay: true ); // Drop
			}
		}
		else if (HandOpenLeft && HandOpenRight)
		{
			// Both hands open: stop the reach, pick up the common target if both hands chose the
			// same new item, then close both hands.
			StopReach( CharacterArm.Both ); // Don't reach for something you already released your grip on.

			// Pickup
			bool currentTargetsSame = CurrentHandTargetLeft != null && CurrentHandTargetLeft == CurrentHandTargetRight;
			// The target must differ from what each hand already holds, so a press with no new
			// target does not re-pick the held item.
			if (currentTargetsSame &&
				CurrentHandTargetLeft != ItemLeft && CurrentHandTargetRight != ItemRight &&
				CurrentHandTargetLeft.CheckIfPickupAllowed( Character ))
			{
				m_state = ghv3State.PickupSingle;
				PickupItem( CharacterArm.Both, CurrentHandTargetRight, soundPlay: false );
			}
			//reset hand target
			HandOpenLeft = false;
			_whenHandOpenLeft.OnNext( HandOpenLeft );

			HandOpenRight = false;
			_whenHandOpenRight.OnNext( HandOpenRight );
		}
	}

	public void GrabHoldReleased( CharacterArm side )
	{
		bool handOpenSide = (side == CharacterArm.Left) ? HandOpenLeft : HandOpenRight;
		IUsableItemController tempItemSide = (side == CharacterArm.Left) ? ItemLeft : ItemRight;
		IUsableItemController tempOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;
		IUsableItemController tempTargetSide = (side == CharacterArm.Left) ? CurrentHandTargetLeft : CurrentHandTargetRight;
	
		// Drop
		if (!handOpenSide)
		{
			// Hands closed after a hold: the side's real item is dropped after a short delay and
			// the hand then takes the other hand's item.
			if (tempItemSide != null && tempItemSide.HeldType != HeldType.Hand)
			{
#pragma warning disable
				// Both items are dereferenced here; if either hand is empty this throws.
				ItemLeft.IgnoreCollisionForTime( ItemRight.MyCollider, 0.5f );
				ItemRight.IgnoreCollisionForTime( ItemLeft.MyCollider, 0.5f );
				new Task( DropDelaySoItemsCanPhysicsIgnore( side, tempOtherItem ), autoStart: true ); // If we try to pickup two items at once, physics collision has a hardfit.
#pragma warning restore
			}
		}
		else // Pickup
		{
			// Hand open after a hold: take the new target, else fall back to sharing the other
			// hand's item.
			StopReach( side );

			// Both hands on same item. Pickup that one.
			if (tempTargetSide != null && 
				tempTargetSide != tempItemSide &&
				tempTargetSide.CheckIfPickupAllowed( Character ))
			{
				// This state tells HandlePickupItemTooFar to fall back to the other hand's item.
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
	/// Waits one fixed step and one frame before detaching, so the collision ignores set just
	/// before take effect first.
	/// </summary>
	IEnumerator DropDelaySoItemsCanPhysicsIgnore( CharacterArm side, IUsableItemController tempOtherSideItem )
	{
		// collider needs to be ignored until it has left the trigger.
		// The trigger might take a frame to get full control of the weapon, because of this.
		// Wait until it's on kinematic
		yield return new WaitForFixedUpdate();
		yield return null;
		DetachItem(side, soundPlay: false);
		m_state = ghv3State.PickupDualToSingle;
		PickupItem( side, tempOtherSideItem, soundPlay: true );
	}

	/// <summary>
	/// At most one reach routine per slot; a repeated request while one runs does nothing.
	/// </summary>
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
	/// A running Both reach is stopped first whatever side is passed, and then the side task is
	/// left untouched.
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

	/// <summary>
	/// Runs once per frame while the character is alive and the hand or hands stay open,
	/// retargeting each frame.
	/// </summary>
	IEnumerator ReachForItemRoutine( CharacterArm side )
	{
		// For Both this reads the left pickup, but only the single-side path uses it.
		IItemPickup tempOtherItemPickup = (side == CharacterArm.Left) ? ItemPickupRight : ItemPickupLeft;

		if (side == CharacterArm.Both)
		{



			while (Character.Statistics.Alive && HandOpenRight && HandOpenLeft)
			{
				if (m_accessibleItems.Count > 0)
				{
					DoClosestItemCalc( side, null );
				}
				else if (CurrentHandTargetLeft != ItemLeft &&
						 CurrentHandTargetRight != ItemRight)
				{
					HandleNoAccessibleItems( side );
				}

				yield return null;
			}
		}
		else
		{
			while (Character.Statistics.Alive && ((side == CharacterArm.Left && HandOpenLeft) || (side == CharacterArm.Right && HandOpenRight)))
			{
				IUsableItemController tempHeldOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;
				// An item the other hand started picking up less than 1 s ago and still in default
				// HeldType wins over nearby items.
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
	/// Chooses the accessible item with the smallest angle from the view direction times distance;
	/// example: 10 degrees at 2 m scores 20 and beats 5 degrees at 5 m scoring 25.
	/// </summary>
	void DoClosestItemCalc( CharacterArm side, IUsableItemController tempHeldOtherItem )
	{
		IUsableItemController closestWeapon = null;
		float distanceFromCenter;
		float val;

		bool otherIsAComponent = false;
		closestWeapon = null;
		// Start value above any expected score, so the first scored item always wins.
		distanceFromCenter = 9001;

		for (int i = 0; i < m_accessibleItems.Count; i++)
		{
			if (m_accessibleItems[ i ] != tempHeldOtherItem)
			{
				// These only log; the next line still dereferences View.
				if (View == null) Debug.Log( "View null" );
				if (View.MyTransform == null) Debug.Log( "View.MyTransform null" );

				// Grab closest to looking direction & position;
				val = Vector3.Angle( View.MyTransform.forward, m_accessibleItems[ i ].MyTransform.position - View.MyTransform.position );
				// how close am I to that accessible item? Penalize if looking at a component that's far away
				val = val * Vector3.Distance( View.MyTransform.position, m_accessibleItems[ i ].MyTransform.position );
				if (val < distanceFromCenter)
				{
					distanceFromCenter = val;
					closestWeapon = m_accessibleItems[ i ];
				}
			}
			else if (m_accessibleItems[ i ] == tempHeldOtherItem && m_accessibleItems.Count == 1) // I'm accessible, but it's the same item I want to leave behind
			{
				// If there's only one item, don't autodual wield by dropping the item I'm leaving behind. It should count as accessible.
				// Basically there's four cases
				// Grabbing with 0 items accessible
				// Grabbing with 1 item accessible
				// Grabbing with > 1 item accessible
				// Grabbing when you are just leaving the accessible area for the item.
				closestWeapon = m_accessibleItems[ i ];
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
				// With no other candidate, the hand falls back to the other hand's item, making
				// both hands share it.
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

	/// <summary>
	/// Nothing in range: each open hand targets what it already holds, so release keeps the item.
	/// </summary>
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
	/// Closes both hands without stopping reach tasks; the reach loops end on the next frame since
	/// they check the open flags.
	/// </summary>
	public void GrabHoldAutoThrowReset()
	{
		HandOpenLeft = false;
		HandOpenRight = false;
	}
}
