/*
 * Turns the object each frame by _speed, scaled by the frame time, so _speed is in degrees per
 * second for each axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    [SerializeField]
    private Vector3 _speed;

    void Update()
    {
        this.transform.Rotate(_speed * Time.deltaTime);
    }
}
