/*
 * A pooled feather that is placed by local position and styled by radius, rotation, name, color
 * option and scale. It can animate its scale from a start value to an end value over a total time,
 * move to a point over a time while taking a color, and be spawned, despawned or destroyed.
 */
using UnityEngine;
using Assets.Components.System.Pool;

namespace Assets.Components.Objects.Feather {
    public interface IFeatherController : IPoolableObject {
        Vector3 MyLocalPosition { get; }

        void SetLocalPosition(Vector3 value);
        void DoDestroy();
        void SetRadius(float value);
        void SetRotation(float value);
        void SetRotation(Quaternion value);
        void SetName(string value);
        void SetColor(IVisualOptionModel value);
        void SetScale(float scale);
        void AnimateScaleUp(float totalTime, float scaleStart, float scaleEnd);
        void MoveTo(Vector3 value, float time, Color color);
        void Spawn();
        void Despawn();
    }
}
