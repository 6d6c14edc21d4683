/*
 * Static fields any code can read or write: a sphere-of-cubes rotation, a SENBDLMainCube reference
 * and a time scale.
 */
using UnityEngine;

public static class SENBDLGlobal {
    public static Quaternion sphereOfCubesRotation;
    public static SENBDLMainCube mainCube;
    public static float timeScale;
}
