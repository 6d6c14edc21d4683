/*
 * Exposes the inspector-assigned input receiver component as an IInputReceiver through the
 * IInputProducerViewRef interface.
 */
using UnityEngine;
public class InputProducerViewRefMB : UsableItemViewRefMB, IInputProducerViewRef {
    [SerializeField]
    [Tooltip("Defines weapon type for existing item setup.")]
    private InputReceiverMB _inputReceiver;
    
    
    public IInputReceiver InputReceiver {
        get {
            return _inputReceiver;
        }
    }
}
