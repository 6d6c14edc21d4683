/*
 * A padlocked gate that can be broken. Hits reported by the left door, the right door or the
 * padlock are subtracted from health when they exceed a minimum. Once health falls below zero, the
 * padlock's spring joint to the right door is destroyed.
 */
using UnityEngine;
using UniRx;

public class PadlockGateViewMB : MonoBehaviour {

    [SerializeField]
    private HingeJoint _doorHingeLeft;
    [SerializeField]
    private HingeJoint _doorHingeRight;

    [SerializeField]
    private Rigidbody _rigidbodyDoorLeft;
    [SerializeField]
    private Rigidbody _rigidbodyDoorRight;

    [SerializeField]
    DamageReceiver _damageReceiverDoorLeft;
    [SerializeField]
    DamageReceiver _damageReceiverDoorRight;
    [SerializeField]
    DamageReceiver _damageReceiverPadlock;

    [SerializeField]
    private float _health = 100f;
    [SerializeField]
    private float _minimumHitDamage = 60;

    private SpringJoint _jointPadlockLeft;
    private SpringJoint _jointPadlockRight;

    private void Awake() {
        // Sorts the padlock's spring joints by the door body each one connects to.
        var arrayPadlockJoints = _damageReceiverPadlock.GetComponents<SpringJoint>();
        for (int i = 0; i < arrayPadlockJoints.Length; i++) {

            if (arrayPadlockJoints[i].connectedBody == _rigidbodyDoorLeft) {
                _jointPadlockLeft = arrayPadlockJoints[i];
            } else if (arrayPadlockJoints[i].connectedBody == _rigidbodyDoorRight) {
                _jointPadlockRight = arrayPadlockJoints[i];
            }
        }

        _damageReceiverDoorLeft.WhenDamageReceived.Subscribe(HandleDamageReceived);
        _damageReceiverDoorRight.WhenDamageReceived.Subscribe(HandleDamageReceived);
        _damageReceiverPadlock.WhenDamageReceived.Subscribe(HandleDamageReceived);
    }

    private void HandleDamageReceived(IDamageInfo info) {
        // With 100 health and a 60 minimum, a 50 hit is ignored, a 70 hit leaves 30, and a second
        // 70 hit leaves -40 and breaks the lock. Once health is zero or less, hits are ignored.
        if (_health > 0 && info.Damage > _minimumHitDamage) {
            _health -= info.Damage;

            Debug.Log("DAMAGED! " + info.Collision.gameObject.name + ". Amount: " + info.Damage + ". Health: " + _health);

            if (_health < 0) {
                Debug.Log("!!! Door broke!");
                Destroy(_jointPadlockRight);
            }
        }
    }
}
