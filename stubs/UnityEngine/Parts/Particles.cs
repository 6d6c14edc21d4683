// Stands in for the Unity engine: particle systems. No particle is simulated; the system keeps the values set on it,
// and counts emitted particles alive for their start lifetime. A particle's collision is reported by the host or a
// test through Collide (not Unity API), as the physics engine would report it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float _aliveUntil;
        readonly List<KeyValuePair<GameObject, ParticleCollisionEvent>> _collisions = new List<KeyValuePair<GameObject, ParticleCollisionEvent>>();

        public float emissionRate = 10;
        public float startSpeed = 5;
        public float startLifetime = 5;
        public Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// No particle is simulated, so nothing reads whether emission is on.
        /// </summary>
        public struct EmissionModule
        {
            public bool enabled
            {
                set { }
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Emit(int count)
        {
            _aliveUntil = Mathf.Max(_aliveUntil, Time.time + startLifetime);
        }

        /// <summary>
        /// True while playing or while emitted particles live, here or (withChildren) on a child's system.
        /// </summary>
        public bool IsAlive(bool withChildren)
        {
            if (isPlaying || Time.time < _aliveUntil) return true;
            if (!withChildren) return false;
            foreach (var child in GetComponentsInChildren<ParticleSystem>())
            {
                if (child != this && child.IsAlive(false)) return true;
            }
            return false;
        }

        /// <summary>
        /// Not Unity API: a particle of this system hit other. The event is held while OnParticleCollision(other)
        /// is sent to this system's object, as the physics engine does.
        /// </summary>
        public void Collide(GameObject other, ParticleCollisionEvent collision)
        {
            _collisions.Add(new KeyValuePair<GameObject, ParticleCollisionEvent>(other, collision));
            gameObject.SendMessage("OnParticleCollision", other, SendMessageOptions.DontRequireReceiver);
            _collisions.Clear();
        }

        public int GetSafeCollisionEventSize()
        {
            return _collisions.Count;
        }

        public int GetCollisionEvents(GameObject go, ParticleCollisionEvent[] collisionEvents)
        {
            int count = 0;
            foreach (var collision in _collisions)
            {
                if (collision.Key == go && count < collisionEvents.Length)
                {
                    collisionEvents[count++] = collision.Value;
                }
            }
            return count;
        }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; set; }
        public Vector3 normal { get; set; }
    }
}
