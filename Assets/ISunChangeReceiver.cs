/*
 * Receives a sun value through SetValue as a single float.
 */
using UnityEngine;

public interface ISunChangeReceiver {
    void SetValue(float value);
}
