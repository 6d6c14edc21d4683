/// <summary>
/// Declares the animator hooks: assigning a model, death, setting and releasing an item, and
/// opening the hand on a given arm side.
/// </summary>
public interface ICharacterAnimator {
	void SetModel (ICharacterModel value);
	void HandleDeath ();
	void HandleItemSet (IUsableItemController value);
	void HandleItemRelease ();
	void HandOpen (CharacterArm side, bool value);
}
