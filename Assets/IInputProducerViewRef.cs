/*
 * Exposes the IInputReceiver attached to a view so callers can push input values into it.
 */
using UnityEngine;

public interface IInputProducerViewRef 
{
    IInputReceiver InputReceiver { get; }
}
