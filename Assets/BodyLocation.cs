/*
 * Builds the physics pieces for one body part. The constructor puts a solid box collider on the
 * bone itself. It adds a slightly larger trigger box on a new child object that carries a
 * kinematic Rigidbody and a TriggerController. It also adds a hidden debug cube. ShowDebugDamage
 * shows that cube for one second through a coroutine Task, and MyDestroy stops any flash still
 * running.
 */
using UnityEngine;
using Object = UnityEngine.Object;

internal class BodyLocation : IBodyLocation
{
    /// <summary>
    /// Only the size is scaled, not the center: a size of (0.2, 0.4, 0.2) becomes (0.22, 0.44,
    /// 0.22) around the same offset.
    /// </summary>
    private const float ExitVolumeScaleIncrease = 1.1f;
    private const string ExitVolumeName = "Col_CleaveExitVolume";

    public BoxCollider Collider { get; private set; }
    public TriggerController CleaveExitTrigger { get; private set; }

    private Rigidbody _cleaveExitRb;
    private GameObject _cleaveGameObject;
    private BoxCollider _cleaveExitCollider;

    private GameObject _debugObj;
    private Task _debugDamageTask;

    private float _debugScale = 1.5f;

    /// <summary>
    /// Looked up by layer name when each instance is created, then applied to the exit-volume
    /// object.
    /// </summary>
    private int _volumeLayer = LayerMask.NameToLayer("WeaponVolume");

    public BodyLocation(Transform parent, Vector3 size, Vector3 offset)
    {
        SetupBodyLocationCollider(parent.gameObject, size, offset);
        SetupCleaveExitCollider(parent, size, offset);
        SetupBodyLocationDebug(parent, size, offset);
    }

    private void SetupBodyLocationCollider(GameObject parent, Vector3 size, Vector3 offset)
    {
        // The solid collider goes on the parent bone object itself, and that object's layer is
        // changed to the character locations layer.
        Collider = parent.AddComponent<BoxCollider>();
        Collider.size = size;
        Collider.center = offset;
        Collider.material = ResourceDumpMB.Instance.PhysicsMaterialMan;
        parent.layer = GameConfig.CharacterLocationsLayer;
    }

    private void SetupBodyLocationDebug(Transform parent, Vector3 size, Vector3 offset)
    {
        _debugObj = Object.Instantiate(ResourceDumpMB.Instance.DebugCubePrefab);
        _debugObj.transform.parent = parent;
        _debugObj.transform.localRotation = Quaternion.identity;
        _debugObj.transform.localScale = size * _debugScale;
        _debugObj.transform.localPosition = offset;
        _debugObj.SetActive(false);
    }

    private void SetupCleaveExitCollider(Transform parent, Vector3 size, Vector3 offset)
    {
        _cleaveGameObject = new GameObject(ExitVolumeName);
        _cleaveExitCollider = _cleaveGameObject.AddComponent<BoxCollider>();
        // Zero local position and identity rotation give the child the bone's frame, so the same
        // offset centers the trigger over the solid box.
        _cleaveExitCollider.transform.parent = parent;
        _cleaveExitCollider.transform.localPosition = Vector3.zero;
        _cleaveExitCollider.transform.localRotation = Quaternion.identity;
        _cleaveExitCollider.size = size * ExitVolumeScaleIncrease;
        _cleaveExitCollider.center = offset;
        _cleaveExitCollider.isTrigger = true;
        // Unity raises trigger events only when one collider of the pair has a Rigidbody;
        // kinematic and gravity-free, this one follows the bone instead of being moved by physics.
        _cleaveExitRb = _cleaveGameObject.AddComponent<Rigidbody>();
        _cleaveExitRb.isKinematic = true;
        _cleaveExitRb.useGravity = false;
        _cleaveExitRb.mass = 0;
        _cleaveExitRb.drag = 0;
        _cleaveExitRb.angularDrag = 0;
        CleaveExitTrigger = _cleaveGameObject.AddComponent<TriggerController>();
        _cleaveGameObject.layer = _volumeLayer;
    }

    public void ShowDebugDamage()
    {
        // A flash still running is stopped first, so a new hit restarts the full second instead of
        // the older coroutine hiding the cube early.
        if (_debugDamageTask != null)
        {
            _debugDamageTask.Stop();
            _debugDamageTask = null;
        }

        _debugDamageTask = new Task(DebugVisual(_debugObj), true);
    }

    private System.Collections.IEnumerator DebugVisual(GameObject value)
    {
        // Unity's null check also catches a cube destroyed during the wait.
        if (value != null)
            value.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        if (value != null)
            value.SetActive(false);
    }

    /// <summary>
    /// Only the debug task is stopped; colliders and objects made in the constructor stay in place.
    /// </summary>
    public void MyDestroy()
    {
        if (_debugDamageTask != null)
        {
            _debugDamageTask.Stop();
            _debugDamageTask = null;
        }
    }
}
