/*
 * Applies forces to an object and checks a given GameObject against it.
 */
using UnityEngine;

public interface IObjectController
{
    void AddForce(Vector3 force);

    bool ObjectCheck(GameObject value);
}
