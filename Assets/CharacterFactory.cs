/*
 * Builds three kinds of character controller from a model, each assembled from newly created
 * input, statistics and view parts, plus movement, temperature, wallet, equipment and pickup parts
 * for humans and enemy agents. The materials manager goes into each temperature manager, and the
 * weapon factory is captured by the fist lambdas of the pickup managers. The pickup scheme fixed
 * at construction decides which pickup manager every human and enemy gets. Creating a standard
 * human pushes its character and wallet onto a subject that outside code subscribes to through
 * WhenNewWalletCreated.
 */
using System;
using UniRx;
using UnityEngine;

class CharacterFactory : ICharacterFactory
{
    /// <summary>
    /// Handed unchanged to each temperature manager this factory creates.
    /// </summary>
    private readonly IMaterialVisualsManager _materialRef;
    private readonly IWeaponFactory _weaponFactory;
    private readonly PickupScheme _pickupScheme;

    /// <summary>
    /// A plain Subject keeps no history, so a subscriber sees only wallets created after it
    /// subscribes.
    /// </summary>
    private readonly ISubject<ICharacterWalletAssociation> _whenNewWalletCreated = new Subject<ICharacterWalletAssociation>();

    public CharacterFactory(IMaterialVisualsManager materialsRef, IWeaponFactory weaponFactory, PickupScheme pickupScheme)
    {
        _materialRef = materialsRef;
        _weaponFactory = weaponFactory;
        _pickupScheme = pickupScheme;
    }

    /// <summary>
    /// Typed as IObservable, so through this property callers can subscribe but cannot call OnNext.
    /// </summary>
    public IObservable<ICharacterWalletAssociation> WhenNewWalletCreated
    {
        get { return _whenNewWalletCreated; }
    }

    /// <summary>
    /// Only standard humans announce their wallet; enemy agents get a wallet that is never
    /// published.
    /// </summary>
    public ICharacterController CreateStandardHuman(ICharacterModel model)
    {
        IControlsInputReceiver inputReceiver = new ControlsInputReceiver();
        ICharacterViewController view = new CharacterViewStandard(model);
        ICharacterMovement movement = new CharacterMovementController(model);
        ICharacterStatisticsController stats = new CharacterStatisticsController(model.CharacterStatistics);
        ITemperatureStateManager temperature = new TemperatureStateManager(_materialRef,model);
        // Each character gets its own wallet built with 1.
        IWalletController wallet = new WalletController(1);
        IEquipmentManager equipment = new EquipmentManager();
        // Every character gets a fresh pickup manager and fist factory; none are shared between
        // characters.
        ICharacterItemManager itemPickupManager = new CharacterItemManager((GetPickupScheme(_pickupScheme)));

        CharacterControllerStandard character = new CharacterControllerStandard(model, view, inputReceiver, movement, stats, temperature, wallet, equipment, itemPickupManager);
        // Published only after the controller is constructed, so subscribers receive a finished
        // character paired with the wallet object passed into it.
        _whenNewWalletCreated.OnNext(new CharacterWalletAssociation(character, wallet));
        return character;
    }

    /// <summary>
    /// Statues get only input, statistics and a statue view: no movement, temperature, wallet,
    /// equipment or pickup manager, and nothing is published.
    /// </summary>
    public ICharacterController CreateStatue(ICharacterModel model)
    {
        IControlsInputReceiver inputReceiver = new ControlsInputReceiver();
        ICharacterStatisticsController stats = new CharacterStatisticsController(model.CharacterStatistics);

        CharacterStatue character = new CharacterStatue(model, new CharacterStatueView(), inputReceiver, stats);

        return character;
    }

    /// <summary>
    /// Assembly mirrors CreateStandardHuman part for part; the only difference is the missing
    /// OnNext call, so a change to one method's parts is not carried over to the other.
    /// </summary>
    public ICharacterController CreateEnemyAgent(ICharacterModel model)
    {
        IControlsInputReceiver inputReceiver = new ControlsInputReceiver();
        ICharacterViewController view = new CharacterViewStandard(model);
        ICharacterMovement movement = new CharacterMovementController(model);
        ICharacterStatisticsController stats = new CharacterStatisticsController(model.CharacterStatistics);
        ITemperatureStateManager temperature = new TemperatureStateManager(_materialRef, model);
        IWalletController wallet = new WalletController(1);
        IEquipmentManager equipment = new EquipmentManager();
        // For an unknown scheme GetPickupScheme returns null, and that null is passed into
        // CharacterItemManager without a check.
        ICharacterItemManager itemPickupManager = new CharacterItemManager((GetPickupScheme(_pickupScheme)));

        CharacterControllerStandard character = new CharacterControllerStandard(model, view, inputReceiver, movement, stats, temperature, wallet, equipment, itemPickupManager);

        return character;
    }

    /// <summary>
    /// Branches on the field, not the parameter; the parameter only appears in the error message.
    /// Unknown schemes log an error and return null.
    /// </summary>
    private IItemPickupManager GetPickupScheme(PickupScheme type)
    {
        // Example: a factory built with GrabbyHandsV3Hold fails this check and the next, and
        // returns a PickupManagerGrabbyHandsV3 at the third.
        if (_pickupScheme == PickupScheme.TouchPickup)
        {
            // The fist is fetched lazily through the factory each time FistManager asks for one.
            return new PickupManagerTouchPickup(new FistManager(() => _weaponFactory.GetWeapon(ItemType.Fist, Vector3.zero)));
        }

        if (_pickupScheme == PickupScheme.GrabbyHandsV2LeftGrabOffhand)
        {
            return new PickupManagerGrabbyHandsV2(new FistManager(() => _weaponFactory.GetWeapon(ItemType.Fist, Vector3.zero)));
        }

        if (_pickupScheme == PickupScheme.GrabbyHandsV3Hold)
        {
            return new PickupManagerGrabbyHandsV3(new FistManager(() => _weaponFactory.GetWeapon(ItemType.Fist, Vector3.zero)));
        }

        if (_pickupScheme == PickupScheme.GrabbyHandsV4FaceButton)
        {
            return new PickupManagerGrabbyHandsV4(new FistManager(() => _weaponFactory.GetWeapon(ItemType.Fist, Vector3.zero)));
        }

        // Reached only when the scheme matches none of the four checks above.
        Debug.LogError("Pickup Scheme not implemented: " + type);

        return null;
    }
}
