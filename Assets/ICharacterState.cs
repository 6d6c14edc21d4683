/// <summary>
/// Holds a character's model, kill streak and item manager. It takes calls for setup, readiness,
/// control, losing and destruction, and handles item, damage, slide and cleave events. It inherits
/// the ready, damage, death and item streams of ICharacterStateEvents.
/// </summary>
public interface ICharacterState : ICharacterStateEvents {
	ICharacterModel Model { get; }
	IKillStreakStateManager KillStreak { get; }
	ICharacterItemManager ItemManager{ get; }

	void SetVisualOption (IVisualOptionModel option);
	void SetupItemManager ();
	void SetReady ();
	void SetAllowControl (bool value);
	void Lose ();

	void HandleWeaponSet (IUsableItemController item);
	void HandleWeaponReleased (IUsableItemController weapon);
	void HandleDamage (IDamageInfo info);
	void HandleSliding (ISlideController slide);
	void HandleSlideEnd (ISlideController slide);
	void HandleCleaving (CleaveController cleave);

	void DestroyImmediately ();
}
