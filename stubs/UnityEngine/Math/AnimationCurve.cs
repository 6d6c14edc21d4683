// Stands in for the Unity engine: AnimationCurve, a curve through keys evaluated by Hermite interpolation.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = (Keyframe[])keys.Clone();
            Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>
        /// The curve's value at time: the first or last key's value outside the keys' range, 0 with no keys;
        /// between two keys, the cubic Hermite spline through their values along their out and in tangents
        /// (a step when either tangent is infinite).
        /// </summary>
        public float Evaluate(float time)
        {
            if (_keys.Length == 0) return 0f;
            if (time <= _keys[0].time) return _keys[0].value;
            Keyframe last = _keys[_keys.Length - 1];
            if (time >= last.time) return last.value;

            int i = 1;
            while (_keys[i].time < time) i++;
            Keyframe k0 = _keys[i - 1];
            Keyframe k1 = _keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;

            float p = (time - k0.time) / dt;
            float p2 = p * p;
            float p3 = p2 * p;
            return (2f * p3 - 3f * p2 + 1f) * k0.value
                + (p3 - 2f * p2 + p) * k0.outTangent * dt
                + (-2f * p3 + 3f * p2) * k1.value
                + (p3 - p2) * k1.inTangent * dt;
        }
    }
}
