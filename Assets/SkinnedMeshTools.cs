using System.Collections.Generic;
using UnityEngine;

public static class SkinnedMeshTools
{
	public static List<GameObject> AddSkinnedMeshTo(GameObject obj, Transform root)
	{
		return AddSkinnedMeshTo(obj, root, true);
	}
	
	/// <summary>
	/// Rebinds every skinned mesh under obj onto the skeleton under root and returns one new object
	/// per renderer. When hideFromObj is true, obj is deactivated so only the copies show.
	/// </summary>
	public static List<GameObject> AddSkinnedMeshTo(GameObject obj, Transform root, bool hideFromObj)
	{
		List<GameObject> result = new List<GameObject>();
		
		SkinnedMeshRenderer[] renderers = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		foreach (SkinnedMeshRenderer _renderer in renderers) {
			result.Add ( ProcessBonedObject(_renderer, root ));
		}
		
		if (hideFromObj) {
			obj.SetActive( false );
		}
		
		return result;
	}
	
	//This function takes a skinned mesh (ThisRenderer) and
	//instantiates a new empty game object and applies the 
	//skinned mesh to the object with the correct bones from the 
	//Base Parent object (ThisParent). It returns the new object.
	//
	static GameObject ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, Transform root)
	{
		GameObject NewObject = new GameObject(ThisRenderer.gameObject.name);
		NewObject.transform.parent = root;
		
		SkinnedMeshRenderer NewRenderer = NewObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] MyBones=new Transform[ThisRenderer.bones.Length];
		for(int i=0;i<ThisRenderer.bones.Length;i++)
		{
			// Bones are matched by name, so root's skeleton must use the same names. A name with
			// no match leaves a null bone.
			MyBones[i]=FindChildByName(ThisRenderer.bones[i].name, root);
		}
		NewRenderer.bones=MyBones;
		NewRenderer.sharedMesh=ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials=ThisRenderer.sharedMaterials;
		
		return NewObject;
	}
	
	//This function iterates through the skeleton structure to find the
	//named bone (ThisName) in the specified skeleton (ThisBase).
	//
	static Transform FindChildByName(string ThisName, Transform ThisGObj)
	{
		if (ThisGObj.name == ThisName) 
		{
			return ThisGObj;
		}
		
		// Depth-first search in child order. If names repeat, the first match found wins.
		foreach (Transform child in ThisGObj) 
		{
			Transform foundObj = FindChildByName(ThisName, child);
			
			if (foundObj != null)
				return foundObj;
		}
		
		return null;
	}
}
