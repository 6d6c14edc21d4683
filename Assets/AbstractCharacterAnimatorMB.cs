using UnityEngine;

public class AbstractCharacterAnimatorMB : MonoBehaviour, ICharacterAnimator
{
	/// <summary>
	/// Each method does nothing by default; subclasses override them to animate the character.
	/// </summary>
	public virtual void SetModel(ICharacterModel value)
	{
	}

	public virtual void HandleDeath()
	{
	}

	public virtual void HandleItemSet(IUsableItemController value)
	{
	}

	public virtual void HandleItemRelease()
	{
	}

	public virtual void HandOpen(CharacterArm side, bool value)
	{
	}
}
