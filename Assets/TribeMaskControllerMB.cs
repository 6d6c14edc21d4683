using UnityEngine;

/// <summary>
/// A tribe mask, worn on the head through the EquipmentController beside it and textured for its
/// wearer's colour.
/// </summary>
[RequireComponent(typeof(EquipmentController))]
public class TribeMaskControllerMB : MonoBehaviour, ITribeMaskController {
    [SerializeField]
    private Renderer _renderer = null;

    private TribeMaskResources _resources;

    public IEquipmentController Equipment { get; private set; }

    private void Awake() {
        Equipment = GetComponent<EquipmentController>();
    }

    /// <summary>
    /// Gives the mask the textures of its tribe; the factory calls this before handing it out.
    /// </summary>
    public void SetResources(TribeMaskResources value) {
        _resources = value;
    }

    public void SetColorOption(CharacterVisualOptions value) {
        _renderer.material.mainTexture = _resources.GetTexture(value);
    }
}
