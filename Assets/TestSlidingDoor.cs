/*
 * Moves an object's local y between an opened and a closed height in response to input.
 */
using UnityEngine;

class TestSlidingDoor : InputReceiverMB {
    [SerializeField]
    private float _openedPos;
    [SerializeField]
    private float _closedPos;

    public override void ReceiveInput(float value) {
        // Only exactly 1 opens and -1 closes; other values leave the door where it is.
        if (value == 1) {
            transform.localPosition = new Vector3(transform.localPosition.x, _openedPos, transform.localPosition.z);
        } else if (value == -1) {
            transform.localPosition = new Vector3(transform.localPosition.x, _closedPos, transform.localPosition.z);
        }
    }
}
