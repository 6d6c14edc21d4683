/*
 * Destroys its whole GameObject, children included, as soon as it awakes.
 */
using UnityEngine;

public class RemoveOnAwake : MonoBehaviour {

    private void Awake() {
        Destroy(gameObject);
    }
}
