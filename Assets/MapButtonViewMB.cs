/*
 * Keeps a UI element over a world object by projecting that object's position to screen space with
 * the main camera each frame and adding a fixed offset, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MapButtonViewMB : MonoBehaviour
{
    [SerializeField]
    private Transform _worldLocationRef;

    [SerializeField]
    private Vector3 _pivotOffset;

    private Camera _camera;

    void Start()
    {
        _camera = Camera.main;
    }

    void Update()
    {
        if (_camera != null && _worldLocationRef != null)
        {
            transform.position = _camera.WorldToScreenPoint(_worldLocationRef.position) + _pivotOffset;
        }
    }
}
