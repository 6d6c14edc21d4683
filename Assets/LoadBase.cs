/*
 * On awake, loads the scene named Base, replacing the current scene.
 */
using UnityEngine;

public class LoadBase : MonoBehaviour {

    public void Awake() {
        Application.LoadLevel("Base");
    }
}
