using System.Collections;
using Assets.Components.System.Pool;
using UniRx;
using UnityEngine;

namespace Assets.Components.Objects.Feather
{
    /// <summary>
    /// One pooled feather. Its root is the pivot it turns about and its visual sits the radius above
    /// that pivot, so turning the root lays feathers out in a ring. Despawn and DoDestroy hand it
    /// back to its pool, once per spawn however often they are called.
    /// </summary>
    public class FeatherController : IFeatherController
    {
        /// <summary>
        /// Seconds the despawn particles play before the feather goes back to its pool.
        /// </summary>
        private const float DespawnTime = 0.5f;

        private readonly ISubject<IPoolableObject> _whenRequestsDelete = new Subject<IPoolableObject>();
        private readonly Easing _ease = new Easing();
        private readonly IFeatherViewRef _view;
        private readonly GameObject _gameObject;
        private readonly Transform _transform;
        private Task _scaleTask;
        private Task _moveTask;
        private Task _despawnTask;
        private bool _spawned;

        public FeatherController(FeatherViewRefMB prefab, string name)
        {
            FeatherViewRefMB view = UnityEngine.Object.Instantiate(prefab);
            _view = view;
            _gameObject = view.gameObject;
            _transform = view.transform;
            SetName(name);
        }

        public Vector3 MyLocalPosition
        {
            get { return _transform.localPosition; }
        }

        public IObservable<IPoolableObject> WhenRequestsDelete
        {
            get { return _whenRequestsDelete; }
        }

        public void SetParent(Transform value)
        {
            _transform.parent = value;
        }

        public void SetActive(bool value)
        {
            _gameObject.SetActive(value);
        }

        public void SetLocalPosition(Vector3 value)
        {
            _transform.localPosition = value;
        }

        public void SetRadius(float value)
        {
            _view.Visual.localPosition = Vector3.up * value;
        }

        /// <summary>
        /// The angle turns the feather about the pivot's forward axis.
        /// </summary>
        public void SetRotation(float value)
        {
            _transform.localRotation = Quaternion.Euler(0, 0, value);
        }

        public void SetRotation(Quaternion value)
        {
            _transform.localRotation = value;
        }

        public void SetName(string value)
        {
            _gameObject.name = value;
        }

        public void SetColor(IVisualOptionModel value)
        {
            _view.VisualMaterial.mainTexture = _view.GetTexture(value.Name);
        }

        public void SetScale(float scale)
        {
            _transform.localScale = Vector3.one * scale;
        }

        public void AnimateScaleUp(float totalTime, float scaleStart, float scaleEnd)
        {
            StopTask(_scaleTask);
            _scaleTask = new Task(ScaleRoutine(totalTime, scaleStart, scaleEnd), true);
        }

        public void MoveTo(Vector3 value, float time, Color color)
        {
            StopTask(_moveTask);
            _moveTask = new Task(MoveRoutine(value, time, color), true);
        }

        public void Spawn()
        {
            _spawned = true;
            SetActive(true);
            _view.Visual.gameObject.SetActive(true);
            _view.SpawnParticles.Play();
        }

        /// <summary>
        /// The visual hides at once; the feather returns to its pool once the despawn particles
        /// have played.
        /// </summary>
        public void Despawn()
        {
            StopTasks();
            _view.Visual.gameObject.SetActive(false);
            _view.DespawnParticles.Play();
            _despawnTask = new Task(DespawnRoutine(), true);
        }

        /// <summary>
        /// Stops any animation and returns the feather to its pool at once.
        /// </summary>
        public void DoDestroy()
        {
            StopTasks();
            ReturnToPool();
        }

        private IEnumerator ScaleRoutine(float totalTime, float scaleStart, float scaleEnd)
        {
            float elapsedTime = 0f;
            while (elapsedTime < totalTime)
            {
                SetScale(Mathf.Lerp(scaleStart, scaleEnd, _ease.EaseOut(elapsedTime / totalTime, EaseType.Cubic)));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            SetScale(scaleEnd);
        }

        /// <summary>
        /// Eases in and out along a straight line while the trail blends to the given colour, and
        /// ends exactly on the target, which FeatherManager waits for.
        /// </summary>
        private IEnumerator MoveRoutine(Vector3 target, float time, Color color)
        {
            Vector3 start = _transform.localPosition;
            Color startColor = _view.TrailParticles.startColor;
            float elapsedTime = 0f;
            while (elapsedTime < time)
            {
                float perc = elapsedTime / time;
                _transform.localPosition = Vector3.Lerp(start, target, _ease.EaseInOut(perc, EaseType.Quadratic));
                _view.TrailParticles.startColor = Color.Lerp(startColor, color, perc);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            _transform.localPosition = target;
            _view.TrailParticles.startColor = color;
        }

        private IEnumerator DespawnRoutine()
        {
            yield return new WaitForSeconds(DespawnTime);
            ReturnToPool();
        }

        private void ReturnToPool()
        {
            if (_spawned)
            {
                _spawned = false;
                _whenRequestsDelete.OnNext(this);
            }
        }

        private void StopTasks()
        {
            StopTask(_scaleTask);
            StopTask(_moveTask);
            StopTask(_despawnTask);
        }

        private static void StopTask(Task task)
        {
            if (task != null)
            {
                task.Stop();
            }
        }
    }
}
