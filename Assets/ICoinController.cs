/*
 * Extends the object controller with one call for the coin being collected.
 */
using UnityEngine;

public interface ICoinController : IObjectController {
	void HandleCollected ();
}
