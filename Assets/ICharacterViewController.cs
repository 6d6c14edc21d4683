/*
 * Declares the visual side of a character and extends the item manager view. It adds Unity
 * component handles, a ground pivot offset and a stream of updated view references. It receives
 * spawn, visual, damage, slide, cleave, death, item, health and hand calls, and maps a collider to
 * a body location.
 */
using UnityEngine;
using UniRx;
using System;

public interface ICharacterViewController : IItemManagerView {
	/// <summary>
	/// This stream emits the concrete CharacterViewRef, not the ICharacterViewRef interface.
	/// </summary>
	IObservable<CharacterViewRef> WhenRefUpdated { get; }
	GameObject MyGameObject { get; }
	Transform MyTransform { get; }
	ColliderManager MyCollider { get; }
	Rigidbody MyRigidbody { get; }
	Vector3 GroundPivotOffset { get; }

	void Spawn(Vector3 spawnPosition);
	void SetVisual (IVisualOptionModel option);

	/// <summary>
	/// Slide and cleave each have a start handler and an end handler, and both take the same kind
	/// of controller object.
	/// </summary>
	void HandleDamage (IDamageInfo info);
	void HandleSlide (ISlideController slide);
	void HandleSlideEnd (ISlideController slide);
	void HandleCleave (CleaveController cleave);
	void HandleCleaveEnd (CleaveController cleave);
	void HandleDeath (IDamageInfo info);

	void HandleItemSet (IUsableItemController value);
	void HandleItemRelease (IUsableItemController item);
	/// <summary>
	/// Health arrives as a percentage, in the same form as
	/// ICharacterStatisticsController.HealthPerc.
	/// </summary>
	void HandleHealthChange (float healthPerc);
	void HandOpen (CharacterArm side, bool value);
	void SetHandTarget (CharacterArm side, Transform value);
	void MoveTo (Transform value);
	CharacterBodyLocation WhichLocation (Collider value);

	void DestroyImmediately ();
}
