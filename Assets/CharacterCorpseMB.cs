/*
 * Turns a dead character into a static corpse once its body stops moving. HandleDeath stores the
 * blood colour, registers with the corpse manager, and starts CheckDeath, which waits a configured
 * minimum time and then polls each frame until the rigidbody's speed is at most 0.001. MakeCorpse
 * then deregisters, bakes the skinned body and clothes into plain meshes under a new root object,
 * hands that root to a CorpseController, and spawns a blood puddle. Expire then destroys the
 * original object. The _registered flag lets OnDestroy deregister only a corpse still on the
 * manager's list.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Both base members throw NotImplementedException unless a subclass overrides them.
/// </summary>
public abstract class AbstractCharacterCorpseMB : MonoBehaviour, ICharacterCorpse
{
    public virtual void HandleDeath(Color color)
    {
        throw new NotImplementedException();
    }

    public virtual void Expire()
    {
        throw new NotImplementedException();
    }
}


public class CharacterCorpseHuman : AbstractCharacterCorpseMB
{
    /// <summary>
    /// CharacterMesh is baked for the body and also supplies the position for the body, the clothes
    /// and the blood puddle.
    /// </summary>
    public SkinnedMeshRenderer CharacterMesh;
    public SkinnedMeshRenderer ClothesMesh;

    public GameObject BloodPool;
    public GameObject BloodPoolProjector;

    /// <summary>
    /// Passed to CorpseController.Decompose together with the new root.
    /// </summary>
    public float FadeOutTime = 10f;

    /// <summary>
    /// Multiplied on the right of the character rotation, so this Euler turn is applied in the
    /// character's local frame.
    /// </summary>
    private readonly Vector3 _rotationOffset = new Vector3(270, 0, 0);

    private GameObject _squishy;

    private Color _color;
    private Rigidbody _rigidbody;

    private GameObject _body;
    private Quaternion _rotation;
    private Transform _cachedTransform;

    private GameObject _clothes;

    /// <summary>
    /// Per-instance meshes filled by BakeMesh; the new MeshFilters keep using them after this
    /// object is destroyed.
    /// </summary>
    private readonly Mesh _corpseMesh = new Mesh();
    private readonly Mesh _corpseClothesMesh = new Mesh();

    private MeshFilter _corpseFilter;
    private MeshRenderer _corpseRenderer;
    private MeshFilter _clothesFilter;
    private MeshRenderer _clothesRenderer;
    private CorpseController _controller;

    private Vector3 _bloodpos;

    private bool _registered;

    /// <summary>
    /// CheckDeath reads _rigidbody, so Awake must have run before HandleDeath.
    /// </summary>
    public void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _cachedTransform = transform;
    }

    public override void HandleDeath(Color color)
    {
        _color = color;
        RegisterCorpse(true);
        StartCoroutine(CheckDeath());
    }

    public override void Expire()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// On the normal path MakeCorpse has already deregistered, so this only runs when the object is
    /// destroyed before the corpse is made.
    /// </summary>
    private void OnDestroy()
    {
        if (_registered)
        {
            RegisterCorpse(false);
        }
    }

    private void RegisterCorpse(bool value)
    {
        if (value)
        {
            _registered = true;
            GameManager.Instance.CorpseManager.RegisterCorpse(this);
        }
        else
        {
            _registered = false;
            GameManager.Instance.CorpseManager.DeregisterCorpse(this);
        }
    }

    /// <summary>
    /// The minimum delay comes first, so a body that is still for a moment right after death is not
    /// frozen too early.
    /// </summary>
    private IEnumerator CheckDeath()
    {
        yield return new WaitForSeconds(Locator.Settings.CorpseDelayMinTime);

        while (_rigidbody.velocity.magnitude > 0.001f)
        {
            yield return null;
        }

        MakeCorpse();
        Expire();
    }

    private void MakeCorpse()
    {
        // Deregisters before Expire so the manager drops this object and OnDestroy skips a second
        // deregistration.
        RegisterCorpse(false);

        // BakeMesh snapshots the current animated pose into a static mesh.
        CharacterMesh.BakeMesh(_corpseMesh);

        ClothesMesh.BakeMesh(_corpseClothesMesh);

        // Body and clothes are parented to this root, so the controller can act on both through
        // one object.
        _squishy = new GameObject("squishy");
        _squishy.transform.position = gameObject.transform.position;

        _body = new GameObject("body");
        _rotation = Quaternion.Euler(_rotationOffset);
        _body.transform.rotation = _cachedTransform.rotation * _rotation;
        _body.transform.position = CharacterMesh.transform.position;
        _body.transform.parent = _squishy.transform;

        _clothes = new GameObject("clothes");
        _clothes.transform.rotation = _cachedTransform.rotation * _rotation;
        _clothes.transform.position = CharacterMesh.transform.position;
        _clothes.transform.parent = _squishy.transform;

        _corpseFilter = _body.AddComponent<MeshFilter>();
        _corpseFilter.mesh = _corpseMesh;
        _corpseRenderer = _body.AddComponent<MeshRenderer>();
        _corpseRenderer.material = CharacterMesh.material;
        _corpseRenderer.useLightProbes = true;

        _clothesFilter = _clothes.AddComponent<MeshFilter>();
        _clothesFilter.mesh = _corpseClothesMesh;
        _clothesRenderer = _clothes.AddComponent<MeshRenderer>();
        _clothesRenderer.material = ClothesMesh.material;
        _clothesRenderer.useLightProbes = true;

        _controller = _squishy.AddComponent<CorpseController>();
        _controller.Decompose(_squishy, FadeOutTime, _body);

        // The puddle sits 2 units ahead along the mesh's forward, at a fixed world height of 3.
        // For example, a mesh at (10, 0, 5) facing +z gives (10, 3, 7).
        _bloodpos = CharacterMesh.transform.position + (CharacterMesh.transform.forward * 2f);
        _bloodpos.y = 3f;
        // LookRotation(-Vector3.up) points the puddle straight down.
        Locator.Blood.Puddle.Get(_color, _bloodpos, Quaternion.LookRotation(-Vector3.up));
    }
}

/// <summary>
/// HandleDeath does nothing here: no registration, no coroutine, and the object is left in place.
/// </summary>
public class CharacterCorpseDrone : AbstractCharacterCorpseMB
{
    public override void HandleDeath(Color color)
    {

    }
}
