/*
 * Picks up the first item its character touches and reports whether the pickup took hold. Awake
 * builds an ItemPickup for the left arm from the hold point and mock character, then listens to
 * CharacterIO for touched items. The first touch starts the pickup and a coroutine that polls the
 * item's InUse flag for up to Timeout seconds. Success emits the item on WhenComplete; a timeout
 * logs Fail and fails the integration test. TestPickupEveryWeapon clones a character carrying this
 * component once per weapon.
 */
using UnityEngine;
using UniRx;
using System.Collections;
using Assets.Tests.Integration.Weapon;

[RequireComponent(typeof(CharacterIO))]
[RequireComponent(typeof(MockCharacterController))]
public class DebugPickupItem : MonoBehaviour
{
    /// <summary>
    /// Seconds the coroutine waits for the item to report InUse before failing.
    /// </summary>
    private const float Timeout = 5f;

    #region Inspector

    public MockCharacterController MockCharacter;

    public Transform HoldPointTransform;

    #endregion Inspector

    private ItemPickup _pickup;
    private Task _task;
    private IUsableItemController _item;
    /// <summary>
    /// Emits the held item once the pickup is confirmed; TestPickupEveryWeapon moves on to the next
    /// weapon when it fires.
    /// </summary>
    private readonly ISubject<IUsableItemController> _whenComplete = new Subject<IUsableItemController>();

    #region Getters and Setters

    public IObservable<IUsableItemController> WhenComplete
    {
        get { return _whenComplete; }
    }

    #endregion Getters and Setters

    #region Unity Callbacks

    private void Awake()
    {
        // Reads the inspector references, so MockCharacter and HoldPointTransform must be assigned
        // before this object becomes active.
        _pickup = new ItemPickup(HoldPointTransform, MockCharacter, CharacterArm.Left);
        var charIo = GetComponent<CharacterIO>();
        charIo.WhenItemPickupTouched.Subscribe(HandleItemTouched);
    }

    #endregion Unity Callbacks

    private void HandleItemTouched(IUsableItemController item)
    {
        // _item is never cleared, so each instance handles only one pickup and ignores later
        // touches.
        if (_item == null)
        {
            _item = item;
            _pickup.Pickup(_item);
            _task = new Task(CheckForPickedup());
        }
    }

    private IEnumerator CheckForPickedup()
    {
        var pickedup = false;
        var time = Timeout;
        // Setting time to 0 on success makes the following subtraction push it below 0, so the
        // loop exits on its next check, one frame after InUse was seen. With the 5-second timeout
        // at 60 frames per second, failure is declared after about 300 frames.
        while (time >= 0)
        {
            if (_item.InUse)
            {
                pickedup = true;
                time = 0;
            }

            time -= Time.deltaTime;
            yield return null;
        }

        if (pickedup)
        {
            _whenComplete.OnNext(_item);
        }
        else
        {
            Debug.Log("Fail");
            // A timeout ends the test as failed; WhenComplete does not fire in this case.
            IntegrationTest.Fail(gameObject);
        }
    }
}
