// Stands in for Unity's Standard Assets image effects (camera post-processing): components that keep
// the values set on them; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomIntensity = 0.5f;
    }

    public class BlurOptimized : MonoBehaviour
    {
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float blur;
    }
}
