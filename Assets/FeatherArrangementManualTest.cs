/*
 * A hand-run scene harness for the kill feather rings. Start builds a FeatherKillArrangement over
 * a FeatherManager and then builds one player's kills per life, taken from inspector fields. It
 * passes that player as the only winner, with no losers. The two stub classes fill the character
 * and damage interfaces with default members, so only the visual options drive the colours shown.
 */
using Assets.Components.Objects.Feather;
using System;
using System.Collections.Generic;
using NSubstitute;
using UnityEngine;
using UnityEngine.UI;
using UnityTest;


/// <summary>
/// A manual scene harness: it builds an arrangement with a parentless feather manager and a mock
/// character transform.
/// </summary>
public class FeatherArrangementManualTest : MonoBehaviour
{
    /// <summary>
    /// Kept so DoFeatherArrangement can be run again after Start; each call first tears down the
    /// previous arrangement and its feathers.
    /// </summary>
    private IFeatherKillArrangementManager _featherArrangement;
    /// <summary>
    /// Supplies a random visual option for every victim and for the player character.
    /// </summary>
    private IVisualOptionManager _visualOptionManager;

    /// <summary>
    /// When it has entries, its length sets the number of lives and each entry sets that life's
    /// kill count, overriding Lives and RandomAverageKills.
    /// </summary>
    public int[] KillCountPerLife;

    private Transform _containerCharacter;

    /// <summary>
    /// Read only when KillCountPerLife is empty.
    /// </summary>
    public int Lives;
    /// <summary>
    /// With int arguments Random.Range excludes its upper bound, so a value of 3 draws 0 to 6 kills
    /// per life, averaging 3.
    /// </summary>
    public int RandomAverageKills;

	// Use this for initialization
	void Start ()
	{
	    // Created before DoFeatherArrangement runs, because that method draws options from it.
	    _visualOptionManager = new VisualOptionManager();
        // A null parent here is passed straight through to the feather pool constructor.
        _featherArrangement = new FeatherKillArrangement(new FeatherManager(null));
	    _containerCharacter = new GameObject("MockCharacter").transform;

	    DoFeatherArrangement();
	}

    /// <summary>
    /// Arranges the kill feathers of one player on the mock character: KillCountPerLife kills in
    /// each life, or, when that is empty, Lives lives of about RandomAverageKills kills each, every
    /// victim a mock character of a random colour.
    /// </summary>
    public void DoFeatherArrangement()
    {
        var killsPerLife = new List<List<ICharacterDamageAssociation>>();
        // For example, KillCountPerLife of {5, 10} gives two lives, 15 kills in all, which fills
        // the first ring of 8 and puts 7 in the second.
        int lives = KillCountPerLife.Length > 0 ? KillCountPerLife.Length : Lives;
        for (int life = 0; life < lives; life++)
        {
            int killCount = KillCountPerLife.Length > 0 ? KillCountPerLife[life] : UnityEngine.Random.Range(0, RandomAverageKills * 2 + 1);
            killsPerLife.Add(new List<ICharacterDamageAssociation>());
            for (int kill = 0; kill < killCount; kill++)
            {
                // The arrangement reads only the victim character's VisualOption to colour each
                // feather, so the stub damage record is enough.
                killsPerLife[life].Add(new CharacterDamageAssociation(new FeatherArrangementManualTest_MockCharacter(_visualOptionManager.GetRandomAvailableOption()), new FeatherArrangementManualTest_DamageInfo()));
            }
        }

        // NSubstitute returns substitutes for interface-typed members, which lets the chained
        // Statistics.KillsPerLife setup below work.
        var player = Substitute.For<IPlayerController>();
        // Character must be non-null or the arrangement skips this player and shows nothing.
        player.Character.Returns(new FeatherArrangementManualTest_MockCharacter(_visualOptionManager.GetRandomAvailableOption()));
        player.Statistics.KillsPerLife.Returns(killsPerLife);
        // With an empty loser array the loser loop does no work, so the winner starts after the
        // one-second pause; the empty callback means nothing follows the end.
        _featherArrangement.DoKillCountFeathers(new IPlayerController[0], new[] { player }, () => { });
    }
}

/// <summary>
/// A stub character that only carries a visual option; every other member keeps its default value.
/// </summary>
internal class FeatherArrangementManualTest_MockCharacter : ICharacterController, ICharacterStateEvents, ICharacterEvents
{
    /// <summary>
    /// The arrangement calls only ReceiveResultsFeathers on this object and reads only VisualOption
    /// from it, so the event streams and other members stay null or default.
    /// </summary>
    public IObservable<UniRx.Unit> WhenReady
    {
        get; private set;
    }

    public IObservable<ICharacterDamageAssociation> WhenDamageTaken
    {
        get; private set;
    }

    public IObservable<ICharacterDamageAssociation> WhenDeath
    {
        get; private set;
    }

    public IObservable<IUsableItemController> WhenItemSet
    {
        get; private set;
    }

    public IObservable<IUsableItemController> WhenItemReleased
    {
        get; private set;
    }

    public IObservable<IVisualOptionModel> WhenVisualOptionSet
    {
        get; private set;
    }

    public IObservable<ICharacterController> WhenSpawn
    {
        get; private set;
    }

    public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated
    {
        get; private set;
    }

    public IObservable<IUsableItemController> WhenItemTouched
    {
        get; private set;
    }

    public IObservable<IUsableItemController> WhenItemExited
    {
        get; private set;
    }

    public IObservable<UniRx.Unit> WhenCoinCollected
    {
        get; private set;
    }

    public IObservable<ICharacterController> WhenRemove
    {
        get; private set;
    }

    public IObservable<Transform> WhenUpperRefPointSet
    {
        get; private set;
    }

    public int Id
    {
        get; private set;
    }

    public int BlackboardKey
    {
        get; set;
    }

    public bool IsBlackboardSet
    {
        get; set;
    }

    public GameObject MyGameObject
    {
        get; private set;
    }

    /// <summary>
    /// Stays null; for such a character FeatherManager.HandleKillPoint would try the collision
    /// contact point instead of a position.
    /// </summary>
    public Transform MyTransform
    {
        get; private set;
    }

    public ColliderManager MyCollider
    {
        get; private set;
    }

    public Rigidbody MyRigidbody
    {
        get; private set;
    }

    public bool IsPlayerCharacter
    {
        get; private set;
    }

    public bool HoldingItem
    {
        get; set;
    }

    public IControlsInputReceiver Input
    {
        get; private set;
    }

    public IVisualOptionModel VisualOption
    {
        get; private set;
    }

    public ICharacterStatisticsController Statistics
    {
        get; private set;
    }

    public IUsableItemController ItemLeft
    {
        get; private set;
    }

    public IUsableItemController ItemRight
    {
        get; private set;
    }

    public ItemPickupState ItemPickupStateLeft
    {
        get; private set;
    }

    public ItemPickupState ItemPickupStateRight
    {
        get; private set;
    }

    public Transform HandTargetLeft
    {
        get; private set;
    }

    public Transform HandTargetRight
    {
        get; private set;
    }

    public Vector3 SpawnPoint
    {
        get; private set;
    }

    public IVibrationController Vibration
    {
        get; private set;
    }

    public void SetVibration(IVibrationController value) { }

    public void InstantKill() { }

    public void Remove() { }

    public void HandleKillStreakUpdate(int value) { }

    public void MoveTo(Transform value) { }

    public void GiveEquipment(IEquipmentController value) { }

    public void GiveItem(IUsableItemController item) { }

    public void GiveTribeMask(ITribeMaskController value) { }

    public void RemoveTribeMask() { }

    public void Drop(IUsableItemController item) { }

    public void SetIgnoreInput(bool value) { }

    public void FaceToward(Transform target) { }

    public void Spawn(Vector3 spawnPosition) { }

    public void SetVisualOption(IVisualOptionModel value) { }

    public void ReceiveAward(GameObject value) { }

    /// <summary>
    /// Does nothing, so the feather container stays where it was created instead of being attached
    /// to a character.
    /// </summary>
    public void ReceiveResultsFeathers(Transform value) { }

    /// <summary>
    /// The visual option is all the arrangement reads from a kill's character, to pick feather
    /// colour.
    /// </summary>
    public FeatherArrangementManualTest_MockCharacter(IVisualOptionModel visualOption)
    {
        VisualOption = visualOption;
    }
}

/// <summary>
/// A stub damage record whose members all keep their default values.
/// </summary>
internal class FeatherArrangementManualTest_DamageInfo : IDamageInfo
{
    /// <summary>
    /// Stays null, so FeatherManager.HandleKillPoint would do nothing with this record; the
    /// arrangement reads only the character side of each kill.
    /// </summary>
    public int[] OriginPlayerId
    {
        get; private set;
    }

    public float Damage
    {
        get; set;
    }

    public float Slide
    {
        get; set;
    }

    public float Impact
    {
        get; private set;
    }

    public Collision Collision
    {
        get; private set;
    }

    public ContactPoint Contact
    {
        get; private set;
    }

    public Rigidbody OriginRigidbody
    {
        get; private set;
    }

    public IWeaponController OriginWeapon
    {
        get; private set;
    }

    public float Temperature
    {
        get; private set;
    }

    public float Fuel
    {
        get; private set;
    }

    public float Time
    {
        get; private set;
    }
}
