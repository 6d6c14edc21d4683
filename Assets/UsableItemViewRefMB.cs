/*
 * Holds the inspector references for an item and can run factory setup on its own. Awake caches
 * the GameObject and the collider and rigidbody managers, which the RequireComponent attributes
 * keep present. Start hands the item to the game's item factory only if no view has already called
 * HandleSetupComplete.
 */
using UnityEngine;

[RequireComponent(typeof(RigidbodyManagerMB))]
[RequireComponent(typeof(ColliderManager))]
public class UsableItemViewRefMB : MonoBehaviour, IUsableItemViewRef {
    public ItemType ItemType {
        get { return _itemType; }
    }

    public GameObject MyGameObject { get; protected set; }
    public ColliderManager Colliders { get; private set; }
    public RigidbodyManagerMB Rigidbodies { get; private set; }

    [Tooltip("Defines weapon type for existing item setup.")]
    [SerializeField] 
    private ItemType _itemType;
    [Tooltip("GameObject containing 3D model.")]
    [SerializeField] private GameObject _visualObj;
    [Tooltip("Trigger volume defining distance which this item can be pickedup.")]
    [SerializeField] private TriggerController _pickupTrigger;
    [Tooltip("Connection point for physics spring holding weapon.")]
    [SerializeField] private Transform _jointConnection;
    [Tooltip("Desired right hand position.")]
    [SerializeField] private Transform _handConnectionRight;
    [Tooltip("Desired right hand position.")]
    [SerializeField] private Transform _handConnectionLeft;
    /// <summary>
    /// Protected, so derived components can turn off self setup before Start runs.
    /// </summary>
    protected bool DoSelfSetup = true;

    public GameObject VisualObj {
        get { return _visualObj; }
        set { _visualObj = value; }
    }

    public TriggerController PickupTrigger { get { return _pickupTrigger; } }

    public Transform JointConnection { get { return _jointConnection; } }

    public Transform HandConnectionRight { get { return _handConnectionRight; } }

    public Transform HandConnectionLeft { get { return _handConnectionLeft; } }

    internal virtual void Awake() {
        MyGameObject = gameObject;
        Colliders = GetComponent<ColliderManager>();
        Rigidbodies = GetComponent<RigidbodyManagerMB>();
    }

    protected virtual void Start() {
        // Self setup is skipped when a game manager or its item factory is not available, and
        // DoSelfSetup then stays true.
        if (DoSelfSetup && GameManager.Instance != null && GameManager.Instance.MyItemFactory != null) {
            GameManager.Instance.MyItemFactory.SetupExistingItem(this);
            // Clears the flag after factory setup, so repeated setup paths see it as done.
            HandleSetupComplete();
        }
    }

    public void HandleSetupComplete() {
        DoSelfSetup = false;
    }
}
