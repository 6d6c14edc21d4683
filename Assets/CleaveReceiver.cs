/*
 * Inspector-assigned pairing of a Rigidbody and a TriggerController, with no behaviour of its own.
 */
using UnityEngine;

public class CleaveReceiver : MonoBehaviour
{
    public Rigidbody Object;
    public TriggerController Volume;
}
