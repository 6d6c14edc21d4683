/*
 * Pressing Space swaps the mesh of the first child skinned renderer for the mesh of the source
 * renderer. The bone array is then rebuilt by matching each of the source's bone names against
 * every transform under this object, inactive ones included.
 */
using System;
using UnityEngine;

public class SkinnedMeshUpdater : MonoBehaviour 
{
    [SerializeField]
    private SkinnedMeshRenderer original;
    
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            UpdateMeshRenderer(original);
        }
    }
    
    public void UpdateMeshRenderer(SkinnedMeshRenderer newMeshRenderer)
    {
        var skinned = GetComponentInChildren<SkinnedMeshRenderer>();
        skinned.sharedMesh = newMeshRenderer.sharedMesh;

        //Retrieve an array of all the Transforms in the character's skeleton
        var bones = transform.GetComponentsInChildren<Transform>(true);

        var newBones = new Transform[newMeshRenderer.bones.Length];
        for(int boneOrder = 0; boneOrder < newMeshRenderer.bones.Length; boneOrder++)            //Start on a per bone basis
        {
            // Array.Find returns the first transform with that name, or null if none has it, so
            // each slot lines up with the source's bone order.
            newBones[boneOrder] = Array.Find(bones, (Transform _transform) => { return _transform.name ==  newMeshRenderer.bones[boneOrder].name ; });
        }           

        skinned.bones = newBones;
        
    }
    
}
