/*
 * Creates, looks up and removes characters, and exposes the player characters as a list with a
 * count, along with the event streams it inherits.
 */
using System.Collections.Generic;

public interface ICharacterManager : ICharacterManagerEvents {
	int PlayerCharacterCount{ get; }
	List<ICharacterController> PlayerCharacters{ get; }

	ICharacterController CreateCharacter (ICharacterModel model, CharacterType type);
	void RemoveExisting (ICharacterController character);
	/// <summary>
	/// Takes a UnityEngine.GameObject by its fully qualified name because the file imports only
	/// System.Collections.Generic.
	/// </summary>
	ICharacterController GetCharacter (UnityEngine.GameObject value);
}
