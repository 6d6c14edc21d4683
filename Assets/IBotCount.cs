/*
 * Declares an internal bot counter whose add and remove calls take float values, plus reset, input
 * gating and level-start hooks.
 */
using UnityEngine;



interface IBotCount {
	int Count{ get; }

	void AddBot (float value);
	void RemoveBot (float value);
	void Reset ();
	void InputAllowed (bool value);
	void HandleLevelStart ();
}
