/*
 * Exposes inspector references to a visual, a skinned renderer, two meshes and two roots; Start
 * does nothing.
 */
using UnityEngine;

public class MeshSwapTest : MonoBehaviour 
{
    public GameObject Visual;
    public SkinnedMeshRenderer clothesRenderer;
    public Mesh clothes1;
    public Mesh clothes2;
    public GameObject NewRootObject;
    public Transform ExistingRootTransform;

    void Start()
    {
    }
}
