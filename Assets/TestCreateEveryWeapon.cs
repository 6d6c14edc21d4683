/*
 * Integration test that cycles through every weapon from DebugCreateEveryWeapon. Start takes the
 * first weapon. Each entry into SuccessTrigger destroys the current weapon and requests the next,
 * and the factory's WhenComplete passes the test. The subscriptions are made in Awake so they
 * exist before Start calls Next.
 */
using UnityEngine;
using UniRx;

internal class TestCreateEveryWeapon : MonoBehaviour
{
    public TriggerController SuccessTrigger;

    public DebugCreateEveryWeapon WeaponFac;

    private IWeaponController _curWeapon;

    #region Unity Callbacks

    private void Awake()
    {
        SuccessTrigger.WhenEntered.Subscribe(HandleTriggered);

        WeaponFac.WhenComplete.Subscribe(HandleFactoryComplete);
    }

    private void Start()
    {
        // The first weapon is not reparented, unlike the later ones in HandleTriggered.
        _curWeapon = WeaponFac.Next();
    }

    #endregion Unity Callbacks

    private void HandleTriggered(Collider value)
    {
        _curWeapon.MyDestroy();
        _curWeapon = WeaponFac.Next();
        // Null means the factory has run out; by this point it has already emitted WhenComplete,
        // which passed the test.
        if (_curWeapon != null)
        {
            _curWeapon.MyTransform.parent = transform;
        }
    }

    private void HandleFactoryComplete(UniRx.Unit value)
    {
        IntegrationTest.Pass(gameObject);
    }
}
