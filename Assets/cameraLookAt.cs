/*
 * Stores a target Transform; the component also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class cameraLookAt : MonoBehaviour
{
    public Transform target;
    void Update()
    {
    
    }
}
