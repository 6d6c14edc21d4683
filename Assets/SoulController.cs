/*
 * Controls one player's soul: it creates the SoulView lazily, tracks whether the player is in soul
 * form, and turns view changes into visible, hidden, removed and reincarnation-request events.
 * CreateView should come before the spawn and incarnation calls; without a view those calls only
 * update SoulForm and vibration. The view's WhenReady, raised when it reaches its spawn target,
 * becomes the reincarnation request.
 */
using Assets.Components.Managers;
using Assets.Components.Managers.Audio;
using Fabric;
using JetBrains.Annotations;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

internal class SoulController : ISoulController
{
    private ISoulView _view;
    private IVibrationController _vibration;

    public int Id { get; private set; }
    /// <summary>
    /// True while shown as a soul rather than a character; set by SoulSpawn and Disincarnate,
    /// cleared by Incarnate and DisableSoul.
    /// </summary>
    public bool SoulForm { get; private set; }
    public Transform MyTransform
    {
        get { return _view != null ? _view.MyTransform : null; }
    }

    public IControlsInputReceiver Input { get; private set; }

    private IVisualOptionModel _visualOption;

    private Vector3 _moveTargetPosition;

    /// <summary>
    /// Raised after the view's move ends, through the subscription made in CreateView.
    /// </summary>
    private readonly ISubject<ISoulController> _whenReincarnationRequest;
    private readonly ISubject<ISoulController> _whenVisible;
    private readonly ISubject<ISoulController> _whenHidden;
    private readonly ISubject<ISoulController> _whenRemoved;

    public SoulController(
        int id,
        ControlsInputReceiver input,
        IVisualOptionModel visualOption)
    {
        _whenReincarnationRequest = new Subject<ISoulController>();
        _whenVisible = new Subject<ISoulController>();
        _whenHidden = new Subject<ISoulController>();
        _whenRemoved = new Subject<ISoulController>();
        Id = id;

        _visualOption = visualOption;
        Input = input;
        Input.Lower.SetReceiver(LeftAxisInput, DashInput);
    }

    public IObservable<ISoulController> WhenReincarnationRequest
    {
        get { return _whenReincarnationRequest; }
    }

    public IObservable<ISoulController> WhenVisible
    {
        get { return _whenVisible; }
    }

    public IObservable<ISoulController> WhenHidden
    {
        get { return _whenHidden; }
    }

    public IObservable<ISoulController> WhenRemoved
    {
        get { return _whenRemoved; }
    }

    /// <summary>
    /// Only the first call builds the view; later calls do nothing, even with a different position.
    /// </summary>
    public void CreateView(Vector3 pos)
    {
        if (_view == null)
        {
            var soul = (GameObject)Object.Instantiate(
                GameConfig.SoulPrefab,
                pos,
                Quaternion.identity);
            soul.name = "Soul_" + Id;
            _view = soul.GetComponent<SoulView>();
            _view.MyTransform.parent = Locator.SoulContainer;

            Locator.Audio.PlaySoundPositional(
                "UI/Spawn/Spawn_Soul",
                soul);

            // Applies the option given at construction or by an earlier SetVisualOption, which
            // only stores it while no view exists.
            SetVisualOption(_visualOption);

            _view.WhenReady.Subscribe(
                x => _whenReincarnationRequest.OnNext(this));
        }
    }

    public void SetVisualOption(IVisualOptionModel value)
    {
        _visualOption = value;
        if (_view != null)
        {
            _view.SetColor(_visualOption.Color);
        }
    }

    /// <summary>
    /// The visuals and WhenVisible happen only when not already a soul and the view exists, so
    /// repeated calls don't restart the spawn animation; SoulForm and vibration update either way.
    /// </summary>
    public void SoulSpawn()
    {
        if (!SoulForm && _view != null && _view.MyTransform != null)
        {
            _view.SoulSpawn();
            _whenVisible.OnNext(this);
        }
        SoulForm = true;

        if (_vibration != null)
        {
            _vibration.SoulSpawn();
        }
    }

    /// <summary>
    /// Same guard as SoulSpawn, but the view first tracks followTarget before it is shown.
    /// </summary>
    public void Disincarnate(Transform followTarget)
    {
        if (!SoulForm && _view != null && _view.MyTransform != null)
        {
            _view.Deincarnate(followTarget);
            _whenVisible.OnNext(this);
        }
        SoulForm = true;

        if (_vibration != null)
        {
            _vibration.SoulDisincarnate();
        }
    }

    /// <summary>
    /// No SoulForm guard: WhenHidden fires whenever a view exists, which makes SoulManager drop the
    /// soul as a point of interest.
    /// </summary>
    public void Incarnate()
    {
        if (_view != null)
        {
            _view.Incarnate();
            _whenHidden.OnNext(this);

            Locator.Audio.PlaySoundPositional(
                "Character/Soul/Spawn_Deathmatch",
                _view.MyTransform.gameObject);
        }

        SoulForm = false;

        if (_vibration != null)
        {
            _vibration.SoulIncarnate(0.7f);
        }
    }

    #region Private

    /// <summary>
    /// Reads _view with no check, so CreateView must come first.
    /// </summary>
    public void SetPosition(Vector3 value)
    {
        _view.MyTransform.position = value;
    }

    public void SetSpawnTarget(Vector3 spawnPoint)
    {
        _moveTargetPosition = spawnPoint;
        if (_view != null)
        {
            _view.SetMoveTarget(spawnPoint);
            // A soul whose spawn animation ended before it had a target (one waiting on the expo
            // controls menu) starts its move now.
            if (_view.Spawned)
            {
                _view.DoMove();
            }
        }
    }

    public void SetVibration(IVibrationController value)
    {
        _vibration = value;
    }

    /// <summary>
    /// Hides the view and clears SoulForm without raising WhenHidden.
    /// </summary>
    public void DisableSoul()
    {
        SoulForm = false;
        if (_view != null)
        {
            _view.DisableSoul();
        }
    }

    public void Remove()
    {
        // WhenHidden goes out before the view is removed so handlers can still read its transform;
        // WhenRemoved comes last and makes SoulManager dispose this soul's subscriptions.
        _whenHidden.OnNext(this);
        if (_view != null)
        {
            _view.Remove();
        }
        _whenRemoved.OnNext(this);
    }

    #region Callbacks

    private void LeftAxisInput(Vector2 value)
    {
    }

    private void DashInput(float value)
    {
    }

    #endregion

    #endregion
}
