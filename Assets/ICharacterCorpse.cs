/*
 * Declares a corpse that handles death with a colour and can later be expired.
 */
using UnityEngine;

public interface ICharacterCorpse {
	void HandleDeath (Color color);
	void Expire ();
}
