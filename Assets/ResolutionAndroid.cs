using UnityEngine;
using UniRx;

public class ResolutionAndroid : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Forces 1920x1080 fullscreen whatever the device's native size.
        Screen.SetResolution(1920, 1080, true);
    }
}
