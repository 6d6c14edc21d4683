/*
 * Gathers the parts of a character's view and extends the item manager view. These are the model,
 * rigidbody, material, damage visual, corpse, animator, rotation, lean, damage receiver, IO,
 * equipment connection, colliders and key transforms. Several are concrete classes, and the
 * read-only Model is assigned through SetModel.
 */
using UnityEngine;

public interface ICharacterViewRef : IItemManagerView{
	ICharacterModel Model { get; }
	Rigidbody MyRigidbody{ get; }
	ICharacterMaterialController Material { get; }
	CharacterDamageVisual DamageVisual{ get; }
	ICharacterCorpse Corpse{ get; }
	ICharacterAnimator Animator{ get; }
	CharacterRotate Rotate { get; }
	CharacterLean Lean { get; }
	DamageReceiver DamageReceiver { get; }
	CharacterIO IO { get; }
	EquipmentConnectionRef EquipmentConnection{ get; }
	GameObject Visual { get; }
	Transform HeadTipTransform { get; }
	CharacterBodyLocationViewRefMB LocationViewRef { get; }
	ColliderManager ColliderManager { get; }
	CapsuleCollider CapsuleCollider { get; }

	void SetModel (ICharacterModel value);
}
