/*
 * Stands in for a character as a statue that can be spawned once and moved. It can also be turned
 * to face a target and hold awards and result feathers parented to it. It takes its id, visual
 * option and attachment offsets from the model, and its object from the view. With
 * CharacterStatueView the transform exists only after Spawn, so Spawn must come before MoveTo,
 * FaceToward or the receive methods.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

internal class CharacterStatue : ICharacterController, ICharacterStateEvents, ICharacterEvents
{
    /// <summary>
    /// The model supplies the id, visual option, Reset, and the local offsets used for awards and
    /// feathers.
    /// </summary>
    private readonly ICharacterModel _model;
    /// <summary>
    /// The view creates, owns and destroys the statue's GameObject and transform.
    /// </summary>
    private readonly ICharacterStatueView _view;

    /// <summary>
    /// Each subject is handed out only through a When* property typed as IObservable, so
    /// subscribers see a stream but are not handed the subject type.
    /// </summary>
    private readonly ISubject<Unit> _whenReady = new UniRx.Subject<Unit>();
    private readonly ISubject<ICharacterController> _whenSpawn = new UniRx.Subject<ICharacterController>();
    private readonly ISubject<ICharacterDamageAssociation> _whenDamageTaken = new UniRx.Subject<ICharacterDamageAssociation>();
    private readonly ISubject<ICharacterMoneyAssociation> _whenWalletUpdated = new UniRx.Subject<ICharacterMoneyAssociation>();
    private readonly ISubject<ICharacterDamageAssociation> _whenDeath = new UniRx.Subject<ICharacterDamageAssociation>();
    private readonly ISubject<ICharacterController> _whenRemove = new UniRx.Subject<ICharacterController>();
    private readonly ISubject<IUsableItemController> _whenItemSet = new UniRx.Subject<IUsableItemController>();
    private readonly ISubject<IUsableItemController> _whenItemReleased = new UniRx.Subject<IUsableItemController>();
    private readonly ISubject<IUsableItemController> _whenItemTouched = new UniRx.Subject<IUsableItemController>();
    private readonly ISubject<IUsableItemController> _whenItemExited = new UniRx.Subject<IUsableItemController>();
    private readonly ISubject<Unit> _whenCoinCollected = new UniRx.Subject<Unit>();
    private readonly ISubject<IVisualOptionModel> _whenVisualOptionSet = new UniRx.Subject<IVisualOptionModel>();
    private readonly ISubject<Transform> _whenUpperRefPointSet = new UniRx.Subject<Transform>();

    /// <summary>
    /// Only stores dependencies; nothing is created in the scene until Spawn.
    /// </summary>
    public CharacterStatue(ICharacterModel model, ICharacterStatueView view, IControlsInputReceiver input, ICharacterStatisticsController characterStatistics)
    {
        _model = model;
        _view = view;

        Input = input;
        Statistics = characterStatistics;
    }

    public int Id
    {
        get { return _model.Id; }
    }

    public GameObject MyGameObject
    {
        get { return _view.MyGameObject; }
    }

    public Transform MyTransform
    {
        get { return _view.MyTransform; }
    }

    public ColliderManager MyCollider
    {
        get;
        private set;
    }

    public Rigidbody MyRigidbody
    {
        get;
        private set;
    }

    public IControlsInputReceiver Input
    {
        get;
        private set;
    }

    public IVisualOptionModel VisualOption
    {
        get { return _model.VisualOption; }
    }

    public IVibrationController Vibration
    {
        get;
        private set;
    }

    public ICharacterStatisticsController Statistics
    {
        get;
        private set;
    }

    public IObservable<Unit> WhenReady
    {
        get { return _whenReady; }
    }

    public IObservable<ICharacterController> WhenSpawn
    {
        get { return _whenSpawn; }
    }

    public IObservable<ICharacterDamageAssociation> WhenDamageTaken
    {
        get { return _whenDamageTaken; }
    }

    public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated
    {
        get { return _whenWalletUpdated; }
    }

    public IObservable<ICharacterDamageAssociation> WhenDeath
    {
        get { return _whenDeath; }
    }

    public IObservable<ICharacterController> WhenRemove
    {
        get { return _whenRemove; }
    }

    public IObservable<IUsableItemController> WhenItemSet
    {
        get { return _whenItemSet; }
    }

    public IObservable<IUsableItemController> WhenItemReleased
    {
        get { return _whenItemReleased; }
    }

    public IObservable<IUsableItemController> WhenItemTouched
    {
        get { return _whenItemTouched; }
    }

    public IObservable<IUsableItemController> WhenItemExited
    {
        get { return _whenItemExited; }
    }

    public IObservable<Unit> WhenCoinCollected
    {
        get { return _whenCoinCollected; }
    }

    public IObservable<IVisualOptionModel> WhenVisualOptionSet
    {
        get { return _whenVisualOptionSet; }
    }

    public IObservable<Transform> WhenUpperRefPointSet
    {
        get { return _whenUpperRefPointSet; }
    }

    public int BlackboardKey
    {
        get;
        set;
    }

    public bool IsBlackboardSet
    {
        get;
        set;
    }

    public IUsableItemController ItemLeft { get; private set; }
    public IUsableItemController ItemRight { get; private set; }
    public ItemPickupState ItemPickupStateLeft { get; private set; }
    public ItemPickupState ItemPickupStateRight { get; private set; }
    public Transform HandTargetLeft { get; private set; }
    public Transform HandTargetRight { get; private set; }
    
    /// <summary>
    /// Guards Spawn so the model reset and view creation happen once per instance; later calls do
    /// nothing.
    /// </summary>
    private bool _spawned;
    /// <summary>
    /// Holds the latest face-toward task so Remove can stop it before the view is destroyed.
    /// </summary>
    private Task _faceTowardTask;
    
    /// <summary>
    /// Counts awards received, choosing the offset for the next one.
    /// </summary>
    private int _awardCount = 0;

    public void SetVibration(IVibrationController value)
    {
        Vibration = value;
    }
    
    public void Remove()
    {
        // Stopping the routine first keeps it from touching the transform while the object is
        // being destroyed.
        if (_faceTowardTask != null)
        {
            _faceTowardTask.Stop();
        }
        
        if (_view != null)
        {
            _view.MyDestroy();
        }
    }

    public void MoveTo(Transform value)
    {
        // Copies position only; rotation and parent are unchanged.
        _view.MyTransform.position = value.position;
    }

    public void Spawn(Vector3 spawnPosition)
    {
        if (!_spawned)
        {
            _spawned = true;

            _model.Reset();
            _view.Spawn(spawnPosition);
        }
    }

    public void SetIgnoreInput(bool value)
    {
    }
    
    public void FaceToward(Transform target)
    {
        // Each call starts a new task and overwrites the field, so Remove can only stop the most
        // recent one.
        _faceTowardTask = new Task(FaceTowardRoutine(target), true);
    }

    /// <summary>
    /// Re-aims the statue every frame for 0.5 s of frame time, so a moving target is tracked rather
    /// than turned to once. Each frame snaps straight to the new rotation. It ends early if the
    /// target, view or transform becomes null.
    /// </summary>
    IEnumerator FaceTowardRoutine(Transform target)
    {
        float time = 0.5f;
        float elapsed = 0;
        while (elapsed < time && target != null && _view != null && MyTransform != null)
        {
            // Both points are flattened to y = 0 so the statue only turns about the vertical axis.
            // For example, a target at (3, 5, 4) and a statue at the origin give (3, 0, 4), a
            // level direction with no pitch.
            var relativePos = new Vector3(target.position.x, 0, target.position.z) - new Vector3(MyTransform.position.x, 0, MyTransform.position.z);
            
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            MyTransform.rotation = rotation;
            
            elapsed += Time.deltaTime;
            yield return null;
        }
    }
    
    public void SetVisualOption(IVisualOptionModel value)
    {
        throw new NotImplementedException();
    }

    public void ReceiveAward(GameObject value)
    {
        // Setting parent keeps the award's world position, so the localPosition below is what
        // actually places it.
        value.transform.parent = MyTransform;
        value.transform.localRotation = Quaternion.identity;

        // The first award goes to AwardOffsetOne and the second to AwardOffsetTwo. A third or
        // later only logs an error and keeps the position it had when it was reparented, yet the
        // count still increases.
        if (_awardCount == 0)
        {
            value.transform.localPosition = _model.AwardOffsetOne;

        }
        else if (_awardCount == 1)
        {
            value.transform.localPosition = _model.AwardOffsetTwo;
        }
        else
        {
            Debug.LogError("Handle _awardCount = " + _awardCount);
        }


        _awardCount += 1;
    }

    public void ReceiveResultsFeathers(Transform value)
    {
        Debug.Log("STATUE ReceiveResultsFeathers: " + value);
        // SetParent keeps the world position; the next two lines then place it at the model's
        // offset with no local rotation.
        value.SetParent(MyTransform);
        value.localPosition = _model.ResultsFeathersOffset;
        value.localRotation = Quaternion.identity;
    }

    public void InstantKill()
    {
        throw new NotImplementedException();
    }

    public void HandleKillStreakUpdate(int value)
    {
        throw new NotImplementedException();
    }

    public void GiveEquipment(IEquipmentController value)
    {
        throw new NotImplementedException();
    }

    public void GiveItem(IUsableItemController item)
    {
        throw new NotImplementedException();
    }

    public void GiveTribeMask(ITribeMaskController value)
    {
        throw new NotImplementedException();
    }

    public void RemoveTribeMask()
    {
        throw new NotImplementedException();
    }
    
    public void Drop(IUsableItemController item)
    {
        throw new NotImplementedException();
    }
}
