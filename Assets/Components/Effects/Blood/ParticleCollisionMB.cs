using UniRx;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    /// <summary>
    /// Passes on each object that a particle of this object's particle system hits.
    /// </summary>
    public class ParticleCollisionMB : MonoBehaviour {
        private readonly ISubject<GameObject> _whenParticleCollided = new Subject<GameObject>();

        public IObservable<GameObject> WhenParticleCollided {
            get { return _whenParticleCollided; }
        }

        private void OnParticleCollision(GameObject other) {
            _whenParticleCollided.OnNext(other);
        }
    }
}
