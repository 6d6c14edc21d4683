/*
 * Inspector-assigned trigger and collider components that GoldCoinView subscribes to.
 */
using UnityEngine;

public class GoldCoinViewRef : MonoBehaviour {
    public TriggerController Trigger;
    public ColliderManager Colliders;
}
