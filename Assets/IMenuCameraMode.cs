/*
 * Internal camera mode that can be pointed at a given Transform location.
 */
using UnityEngine;

internal interface IMenuCameraMode 
    : ICameraMode
{ 
    void SetCameraLocation(Transform location);
}
