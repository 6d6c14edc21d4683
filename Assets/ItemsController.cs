/*
 * A debug button that instantiates newItem and moves each of its skinned mesh renderers under this
 * object. It rebinds them to the skeleton of this object's existing skinned renderer so they
 * deform with it.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

class ItemsController : MonoBehaviour
{
	public GameObject newItem;

	public void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 30), "Add Item"))
		{
			Debug.Log("Adding : " + newItem);
			AddNewItem(newItem);
		}
	}

	void AddNewItem(GameObject item)
	{
		SkinnedMeshRenderer oldRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		
		Debug.Log("Found existing : " + oldRenderer);
		
        GameObject newObject = (GameObject)Instantiate(item);

		Debug.Log("Made new : " + newObject);

		var newRenderers = newObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
        foreach (SkinnedMeshRenderer _renderer in newRenderers) 
        {
			Debug.Log("Found " + _renderer + " in " + newObject + ", setting things");
            _renderer.transform.parent = transform;
            _renderer.transform.name = item.name;
            // Taking the whole bones array works only if the item mesh was skinned with the same
            // bone order, because mesh weights index into this array.
            _renderer.rootBone = oldRenderer.rootBone;
            _renderer.bones = oldRenderer.bones;   
        }
		
		
	}
}
