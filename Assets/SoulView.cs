/*
 * Shows a soul as two counter-spinning meshes with a light and particle effects, driven by
 * SoulController through coroutine Tasks. Spawning hides it for AnimTime, then reveals it, grows
 * the meshes and light to full over another AnimTime and starts the move; the move eases the soul
 * to its target over MoveTime with a trail sound and raises WhenReady on arrival. A target may
 * arrive before or after the spawn delay, since both SpawnRoutine and SoulController's
 * SetSpawnTarget call DoMove. DisableSoul stops each running task and hides the soul.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

public class SoulView : MonoBehaviour, ISoulView
{
    /// <summary>
    /// Delay before a spawning soul appears; it is also how long the soul grows to full size and
    /// how long it follows a target while deincarnating.
    /// </summary>
    private const float AnimTime = 1f;

    /// <summary>
    /// Degrees per frame for the two meshes; the second spins the other way.
    /// </summary>
    private const float SpinSpeed = 3f;
    private const float SpinSpeed2 = 10f;

    /// <summary>
    /// Final local scales, reached at the end of SpawnRoutine.
    /// </summary>
    private const float ObjectScale = 0.4f;
    private const float ObjectScale2 = 0.3f;

    private const float LightIntensity = 4f;

    /// <summary>
    /// Seconds DoMoveRoutine takes to reach the target.
    /// </summary>
    private const float MoveTime = 3f;

    private const string Fabric_Character_Soul_Trail = "Character/Soul/Trail";
    private const string Fabric_Param_DistanceToSpawn = "DistanceToSpawn";

    public GameObject SoulObject;
    public GameObject SoulObject2;
    public Light SoulLight;
    public ParticleSystem SoulParticle;
    public ParticleSystem SpawnParticle;
    public ParticleSystem ReincarnateParticle;
    public ParticleSystem DeincarnateParticle;
    public ParticleSystem ExpireParticle;

    /// <summary>
    /// Set when SpawnRoutine finishes its delay and cleared by Incarnate; SoulController uses it to
    /// decide whether a late target starts a move at once.
    /// </summary>
    public bool Spawned { get; private set; }

    public Transform MyTransform { get; private set; }

    private readonly Easing _ease = new Easing();

    private GameObject _myGameObject;

    private Vector3 _targetPos;
    /// <summary>
    /// Whether a target exists; DoMove and InstantSpawnAnim do nothing without one. Once set it
    /// stays set, so later spawns reuse the last target.
    /// </summary>
    private bool _moveToSet;

    private readonly ISubject<Unit> _whenReady = new Subject<Unit>();

    private float _spawnRoutineTotalTime = AnimTime;
    private float _spawnRoutineElapsedTime;
    private float _spawnRoutinePerc;
    private float _spawnRoutineScale;
    private float _spawnRoutineScale2;

    private Renderer _soulObjRenderer;
    private Renderer _soulObj2Renderer;
    private Transform _soulObject1Transform;
    private Transform _soulObject2Transform;

    /// <summary>
    /// Running coroutine wrappers; each is nulled when stopped, so checks such as DoMove's see that
    /// slot as free.
    /// </summary>
    private Task _moveTask;
    private Task _spawnTask;
    private Task _followTask;
    private Task _instantSpawnTask;

    public IObservable<Unit> WhenReady
    {
        get { return _whenReady; }
    }

    private void Awake()
    {
        MyTransform = transform;
        _myGameObject = gameObject;

        _soulObjRenderer = SoulObject.GetComponent<Renderer>();
        _soulObj2Renderer = SoulObject2.GetComponent<Renderer>();

        _soulObject1Transform = SoulObject.transform;
        _soulObject2Transform = SoulObject2.transform;
    }

    private void Update()
    {
        // Rotation is applied per frame, not scaled by frame time.
        _soulObject1Transform.Rotate(Vector3.up, SpinSpeed);
        _soulObject1Transform.Rotate(Vector3.right, SpinSpeed / 2);

        _soulObject2Transform.Rotate(Vector3.up, -SpinSpeed2);
        _soulObject2Transform.Rotate(Vector3.right, -SpinSpeed2 / 2);
    }

    public void Remove()
    {
        // Unity's null check skips an object already destroyed; running iTween animations are
        // stopped before destruction.
        if (_myGameObject != null)
        {
            iTween.Stop(_myGameObject);
            Destroy(_myGameObject);
        }
    }

    public void SoulSpawn()
    {
        SpawnParticle.Emit(30);
        SetVisible(false);
        // Hidden now; SpawnRoutine shows it after AnimTime.
        _spawnTask = new Task(SpawnRoutine(AnimTime));
    }

    public void Incarnate()
    {
        ReincarnateParticle.Emit(30);
        DisableSoul();
        // With Spawned false, a later SetSpawnTarget waits for the next spawn routine instead of
        // moving at once.
        Spawned = false;
    }

    public void Deincarnate(Transform followTarget)
    {
        SetVisible(false);
        // Both tasks last AnimTime: the soul stays hidden on the target's position for that
        // second, then SpawnRoutine reveals it there and starts the move.
        _followTask = new Task(FollowTransform(AnimTime, followTarget));
        _spawnTask = new Task(SpawnRoutine(AnimTime));
        DeincarnateParticle.Emit(30);
    }

    public void SoulExpire()
    {
        ExpireParticle.Emit(30);
        DisableSoul();
    }

    public void DisableSoul()
    {
        // The trail sound belongs to the move, so it is stopped only when a move is running.
        if (_moveTask != null)
        {
            Locator.Audio.StopSoundPositional(
                Fabric_Character_Soul_Trail,
                gameObject);
            _moveTask.Stop();
            _moveTask = null;
        }

        if (_spawnTask != null)
        {
            _spawnTask.Stop();
            _spawnTask = null;
        }

        if (_followTask != null)
        {
            _followTask.Stop();
            _followTask = null;
        }

        if (_instantSpawnTask != null)
        {
            _instantSpawnTask.Stop();
            _instantSpawnTask = null;
        }

        SetVisible(false);
    }

    public void SetColor(Color color)
    {
        _soulObjRenderer.material.SetColor("_MainColor", color);
        _soulObj2Renderer.material.SetColor("_MainColor", color);

        SoulLight.color = color;
        // Meshes and light take the full colour; particle tints get alpha 0.5. Color is a struct,
        // so the change stays local.
        color.a = 0.5f;
        SoulParticle.GetComponent<Renderer>().material.SetColor("_TintColor", color);
        SpawnParticle.GetComponent<Renderer>().material.SetColor(
            "_TintColor",
            color);
        ReincarnateParticle.GetComponent<Renderer>().material.SetColor(
            "_TintColor",
            color);
        DeincarnateParticle.GetComponent<Renderer>().material.SetColor(
            "_TintColor",
            color);
        ExpireParticle.GetComponent<Renderer>().material.SetColor(
            "_TintColor",
            color);
    }

    public void SetMoveTarget(Vector3 position)
    {
        // Only records the target; the move starts from SpawnRoutine or an explicit DoMove.
        _moveToSet = true;
        _targetPos = position;
    }

    public void DoMove()
    {
        // One move at a time; a call during a move is ignored, though the running move reads the
        // current _targetPos every frame.
        if (_moveToSet && _moveTask == null)
        {
            _moveTask = new Task(DoMoveRoutine());
        }
    }

    public void DoInstantMove()
    {
        // Skips the animation: after one frame the soul jumps to the target and reports ready, or
        // does nothing if no target was set.
        _instantSpawnTask = new Task(InstantSpawnAnim());
    }

    #region Animation routine

    private IEnumerator DoMoveRoutine()
    {
        Locator.Audio.PlaySoundPositional(
            Fabric_Character_Soul_Trail,
            gameObject);
        var startPos = transform.position;
        var time = 0f;
        var perc = 0f;
        while (time <= MoveTime)
        {
            // time/MoveTime runs from 0 to 1 and is eased cubically, so 1.5 s in the eased input
            // is 0.5; Lerp reads _targetPos each frame, so a target set mid-move bends the path.
            perc = (float)_ease.EaseInOut(time / MoveTime, EaseType.Cubic);
            Locator.Audio.UpdateParameter(
                Fabric_Character_Soul_Trail,
                Fabric_Param_DistanceToSpawn,
                perc,
                gameObject);
            transform.position = Vector3.Lerp(startPos, _targetPos, perc);
            time += Time.deltaTime;
            yield return null;
        }

        // The parameter is reset and the trail stopped before WhenReady; clearing _moveTask last
        // lets a later DoMove start a new move.
        Locator.Audio.UpdateParameter(
            Fabric_Character_Soul_Trail,
            Fabric_Param_DistanceToSpawn,
            0f,
            gameObject);
        Locator.Audio.StopSoundPositional(
            Fabric_Character_Soul_Trail,
            gameObject);

        _whenReady.OnNext(Unit.Default);

        _moveTask = null;
    }

    private IEnumerator InstantSpawnAnim()
    {
        yield return null;
        if (_moveToSet)
        {
            MyTransform.position = _targetPos;
            _whenReady.OnNext(Unit.Default);
        }
    }

    private IEnumerator FollowTransform(float time, Transform obj)
    {
        var t = 0f;

        // Stops early if the followed object is destroyed, leaving the soul where it last was.
        while (t < time && obj != null)
        {
            t += Time.deltaTime;
            MyTransform.position = obj.position;
            yield return null;
        }
    }

    private IEnumerator SpawnRoutine(float time)
    {
        yield return new WaitForSeconds(time);

        // Spawned is set before DoMove, which moves only when a target was already given.
        Spawned = true;
        DoMove();
        SetVisible(true);
        SoulParticle.Play();
        _spawnRoutineElapsedTime = 0;
        _spawnRoutinePerc = 0;
        while (_spawnRoutineElapsedTime < _spawnRoutineTotalTime)
        {
            _spawnRoutineElapsedTime += Time.deltaTime;
            // Growth is linear: 0.5 s into a 1 s growth, the mesh scales are 0.2 and 0.15 and the
            // light intensity is 2.
            _spawnRoutinePerc = _spawnRoutineElapsedTime / _spawnRoutineTotalTime;
            _spawnRoutineScale = _spawnRoutinePerc * ObjectScale;
            _spawnRoutineScale2 = _spawnRoutinePerc * ObjectScale2;
            _soulObject1Transform.localScale = new Vector3(
                _spawnRoutineScale,
                _spawnRoutineScale,
                _spawnRoutineScale);
            _soulObject2Transform.localScale = new Vector3(
                _spawnRoutineScale2,
                _spawnRoutineScale2,
                _spawnRoutineScale2);
            SoulLight.intensity = _spawnRoutinePerc * LightIntensity;
            yield return null;
        }
    }

    private void SetVisible(bool value)
    {
        if (_soulObjRenderer != null)
        {
            _soulObjRenderer.enabled = value;
        }

        if (_soulObj2Renderer != null)
        {
            _soulObj2Renderer.enabled = value;
        }

        if (SoulLight != null)
        {
            SoulLight.enabled = value;
        }

        if (SoulParticle != null)
        {
            // Only emission is switched, so particles already emitted play out.
            var em = SoulParticle.emission;
            em.enabled = value;
        }
    }

    #endregion
}
