/*
 * Declares a statue's transform and game object, with calls to spawn it at a position and to
 * destroy it.
 */
using UnityEngine;

public interface ICharacterStatueView {
	Transform MyTransform { get; }
	GameObject MyGameObject { get; }

	void MyDestroy ();
	void Spawn (Vector3 spawnPosition);
}
