/*
 * Animates a projected splatter decal by sweeping its material's _Cutoff value. The value goes
 * from 1 down to _cutoffMin over _fadeInTime, then back to 1 over _fadeOutTime, and the view then
 * fires WhenAnimationComplete. StartAnimation places the projector, gives it this instance's own
 * material with the color and a random texture, resets the speed state and restarts the routine.
 * HurryAnimation and EndAnimationQuickly speed up the timer. Awake must run before StartAnimation,
 * because it caches the projector and creates the material.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class ProjectorView : MonoBehaviour
{
#region Fields

    private readonly ISubject<Unit> _whenAnimationComplete = new Subject<Unit>();
    [SerializeField] private Texture[] _splatterTextures;
    [SerializeField] private float _fadeInTime = 1f;
    [SerializeField] private float _fadeOutTime = 10f;
    [SerializeField] private float _cutoffMin = .01f;
    private Projector _projector;
    private Material _material;
    private Transform _transform;
    private Task _splatTask;
    private float _timerMultiplier = 1f;
    private bool _endQuick;

#endregion

#region Properties

    public IObservable<Unit> WhenAnimationComplete
    {
        get { return _whenAnimationComplete; }
    }

#endregion

#region MonoBehaviour Methods

    private void Awake()
    {
        _transform = transform;
        _projector = gameObject.GetComponent<Projector>();
        // A per-instance copy, so tint, texture and cutoff changes stay off the shared prefab
        // material.
        _material = new Material(_projector.material);
    }

#endregion

#region Methods

    public void StartAnimation(Color color, Vector3 position, Quaternion rotation)
    {
        _transform.position = position;
        _transform.rotation = rotation;
        _projector.material = _material;
        _material.color = color;
        _material.mainTexture = GetTexture();
        _timerMultiplier = 1f;
        _endQuick = false;
        // Stops any earlier run so that only one routine drives the cutoff.
        StopAnimation();
        _splatTask = new Task(AnimationRoutine());
    }

    public void StopAnimation()
    {
        if (_splatTask != null)
        {
            _splatTask.Stop();
            _splatTask = null;
        }
    }

    public void HurryAnimation()
    {
        // Each call adds 1. At multiplier 2 the one-second fade-in takes about half a second.
        _timerMultiplier++;
    }

    public void EndAnimationQuickly()
    {
        _endQuick = true;
    }

#endregion

#region Factory Methods

    private IEnumerator AnimationRoutine()
    {
        var timer = 0f;
        while (timer <= _fadeInTime)
        {
            if (_endQuick)
            {
                HurryAnimation();
            }
            // Example: halfway through a one-second fade-in, the cutoff is Lerp(1, 0.01, 0.5) =
            // 0.505.
            UpdateCutOff(Mathf.Lerp(1f, _cutoffMin, timer/_fadeInTime));
            timer += Time.deltaTime*_timerMultiplier;
            // Resumes once per frame, after rendering.
            yield return new WaitForEndOfFrame();
        }
        // Only the timer resets between phases; a raised multiplier carries into the fade-out.
        timer = 0f;
        while (timer <= _fadeOutTime)
        {
            if (_endQuick)
            {
                HurryAnimation();
            }
            UpdateCutOff(Mathf.Lerp(_cutoffMin, 1f, timer/_fadeOutTime));
            timer += Time.deltaTime*_timerMultiplier;
            yield return new WaitForEndOfFrame();
        }
        // ProjectorController turns this into a delete request to its pool.
        _whenAnimationComplete.OnNext(Unit.Default);
    }

    private void UpdateCutOff(float newValue)
    {
        _projector.material.SetFloat("_Cutoff", newValue);
    }

    private Texture GetTexture()
    {
        // The integer Random.Range excludes its upper bound, so every index is valid. The array
        // needs at least one texture.
        var index = Random.Range(0, _splatterTextures.Length);
        return _splatterTextures[index];
    }

#endregion
}
