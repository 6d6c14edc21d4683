/*
 * Integration test that has a fresh mock character pick up each weapon in turn. The inspector
 * character is a disabled template: each round clones it, activates the clone and subscribes to
 * its DebugPickupItem. When that reports a pickup, the weapon, the subscription and the clone are
 * discarded, a new clone is made and the next weapon is requested. DebugCreateEveryWeapon's
 * WhenComplete passes the test. The template must carry a DebugPickupItem, since MakeNewCharacter
 * reads it with GetComponent.
 */
using UnityEngine;
using UniRx;

public class TestPickupEveryWeapon : MonoBehaviour
{
    public GameObject MockCharacterRef;

    public DebugCreateEveryWeapon WeaponFac;

    private IWeaponController _curWeapon;
    private GameObject _curMockCharacter;
    private DebugPickupItem _curDebugPickup;
    private System.IDisposable _curPickupCompleteSub;

    #region Unity Callbacks

    private void Awake()
    {
        WeaponFac.WhenComplete.Subscribe(HandleFactoryComplete);

        // Disabling the template keeps its components inactive, so only the clones ever pick up
        // items. Clones of an inactive object are made inactive too, which is why MakeNewCharacter
        // reactivates them.
        MockCharacterRef.SetActive(false);

        MockCharacterRef.gameObject.name = "Character (Original)";
    }

    private void Start()
    {
        // The character is cloned before the first weapon is built.
        MakeNewCharacter();
        _curWeapon = WeaponFac.Next();
    }

    #endregion Unity Callbacks

    private void HandlePickedup(IUsableItemController item)
    {
        _curWeapon.MyDestroy();
        // Disposed before the character is destroyed so the old DebugPickupItem cannot call back
        // into this handler.
        _curPickupCompleteSub.Dispose();
        Destroy(_curMockCharacter);
        MakeNewCharacter();
        _curWeapon = WeaponFac.Next();
        if (_curWeapon != null)
        {
            _curWeapon.MyTransform.parent = transform;
        }
    }

    private void HandleFactoryComplete(UniRx.Unit value)
    {
        IntegrationTest.Pass(gameObject);
    }

    private void MakeNewCharacter()
    {
        // The clone takes the template's parent, position and scale, so every round starts from
        // the same spot.
        _curMockCharacter = (GameObject)Instantiate(MockCharacterRef);
        _curMockCharacter.transform.parent = MockCharacterRef.transform.parent;
        _curMockCharacter.transform.position = MockCharacterRef.transform.position;
        _curMockCharacter.transform.localScale = MockCharacterRef.transform.localScale;
        _curMockCharacter.gameObject.name = "Character (Copy)";
        // Activation is when the clone's DebugPickupItem runs Awake and starts listening for
        // touched items.
        _curMockCharacter.SetActive(true);

        _curDebugPickup = _curMockCharacter.GetComponent<DebugPickupItem>();
        // The handle is kept so HandlePickedup can unsubscribe before destroying this clone.
        _curPickupCompleteSub = _curDebugPickup.WhenComplete.Subscribe(HandlePickedup);
    }
}
