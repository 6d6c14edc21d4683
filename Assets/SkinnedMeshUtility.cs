/*
 * At Start, logs the bone counts and the name of every newMesh bone that meshRenderer lacks. It
 * then rebuilds meshRenderer's mesh from newMesh's geometry, remapping bind poses and bone weights
 * by name from newMesh's bone order to meshRenderer's. The new geometry then deforms with
 * meshRenderer's existing skeleton.
 */
using UnityEngine;
using System.Collections;

public class SkinnedMeshUtility : MonoBehaviour
{

    public SkinnedMeshRenderer meshRenderer;
    public SkinnedMeshRenderer newMesh;
    
    // Use this for initialization
    void Start()
    {
        bool found = false;

        Debug.Log("Mesh bones: " + meshRenderer.bones.Length);
        Debug.Log("new mesh bone count: " + newMesh.bones.Length);

        // Checking only logs; missing bones do not stop the mesh change below.
        for (int i = 0; i < newMesh.bones.Length; ++i)
        {
            found = false;
            for (int j = 0; j < meshRenderer.bones.Length; ++j)
            {
                if (meshRenderer.bones[j].name == newMesh.bones[i].name)
                {
                    found = true;
                } 
            }

            if (!found)
            {
                Debug.Log("Missing bone: " + newMesh.bones[i].name);
            }
        }

        ChangeArmorMesh(newMesh);
    }

    // New mesh attatchment
    public void ChangeArmorMesh(SkinnedMeshRenderer newSkin) {
        // Logs the first vertex's main bone and weight; the matching log at the end shows the same
        // after remapping.
        Debug.Log(newSkin.bones[newSkin.sharedMesh.boneWeights[0].boneIndex0].name + " => " + newSkin.sharedMesh.boneWeights[0].weight0);

        // Working on a copy leaves meshRenderer's original shared asset untouched; Clear then
        // empties its geometry.
        Mesh m = (Mesh)Instantiate(meshRenderer.sharedMesh);
        m.Clear ();

        // Vertices are set before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        m.vertices = newSkin.sharedMesh.vertices;
        m.uv = newSkin.sharedMesh.uv;
        m.triangles = newSkin.sharedMesh.triangles;
        m.RecalculateBounds();

        
        m.normals = newSkin.sharedMesh.normals;
        m.tangents = newSkin.sharedMesh.tangents;

        // Maps each meshRenderer bone name to its index. A duplicate name makes Add throw.
        System.Collections.Hashtable boneHash = new System.Collections.Hashtable();

        int i;
        for (i = 0; i < meshRenderer.bones.Length; ++i)
        {
            boneHash.Add(meshRenderer.bones[i].name, i);
        }

        // The array is sized to meshRenderer's bones. Slots for bones newSkin doesn't have stay
        // zero matrices. The loop stops at the shorter of newSkin's bones and bind poses.
        Matrix4x4[] bindposes = new Matrix4x4[meshRenderer.bones.Length];
        Matrix4x4[] newBindposes = newSkin.sharedMesh.bindposes;
        for (i = 0; i < newSkin.bones.Length && i < newBindposes.Length; ++i)
        {
            if (boneHash.ContainsKey(newSkin.bones[i].name))
            {
                // Example: newSkin bone 2 named "Spine" at index 5 in meshRenderer moves
                // newBindposes[2] into bindposes[5].
                bindposes[(int)boneHash[newSkin.bones[i].name]] = newBindposes[i];
            }
        }
        m.bindposes = bindposes;

        System.Collections.Generic.List<BoneWeight> weights = new System.Collections.Generic.List<BoneWeight>();
        foreach (BoneWeight bw in newSkin.sharedMesh.boneWeights)
        {
            weights.Add(recalculateIndexes(bw, boneHash, newSkin.bones));
        }

        m.boneWeights = weights.ToArray();

        meshRenderer.sharedMesh = m;

        Debug.Log (meshRenderer.bones[meshRenderer.sharedMesh.boneWeights[0].boneIndex0].name + " => " + meshRenderer.sharedMesh.boneWeights[0].weight0);
    }

    /// <summary>
    /// Each of the four indices goes from newSkin's bone index to its name and then to
    /// meshRenderer's index. A name not in the table gives null and the int cast throws, so every
    /// bone a weight uses, even at zero weight, must exist by name.
    /// </summary>
    BoneWeight recalculateIndexes(BoneWeight bw, System.Collections.Hashtable boneHash, Transform[] meshBones)
    {
        BoneWeight w = bw;

        w.boneIndex0 = (int)boneHash[meshBones[bw.boneIndex0].name];
        w.boneIndex1 = (int)boneHash[meshBones[bw.boneIndex1].name];
        w.boneIndex2 = (int)boneHash[meshBones[bw.boneIndex2].name];
        w.boneIndex3 = (int)boneHash[meshBones[bw.boneIndex3].name];
        
        return w;
    }
}
