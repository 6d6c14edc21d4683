/*
 * Waits until SetLevel has been called and a GameManager exists, then passes the level override
 * once and removes itself.
 */
using UnityEngine;

internal class EditorLevelOverrideSetter : MonoBehaviour {

    private SwordyLevels _level;
    private bool _ready;

    private void Update() {
        if (_ready && GameManager.Instance != null) {
            GameManager.Instance.OverrideLevelLoad(_level);
            Destroy(this);
        }
    }

    public void SetLevel(SwordyLevels value) {
        _ready = true;
        _level = value;
    }
}
