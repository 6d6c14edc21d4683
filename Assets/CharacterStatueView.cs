/*
 * Creates the statue from the shared prefab at the spawn point under the character container, and
 * destroys it on request. Both properties stay null until Spawn.
 */
using UnityEngine;

public class CharacterStatueView : ICharacterStatueView
{
    public CharacterStatueView()
    {
    }

    public Transform MyTransform { get; private set; }
    public GameObject MyGameObject { get; private set; }

    public void MyDestroy()
    {
        GameObject.Destroy(MyGameObject);
    }

    public void Spawn(Vector3 spawnPosition)
    {
        MyGameObject = (GameObject)GameObject.Instantiate(ResourceDumpMB.Instance.CharacterStatue, spawnPosition, Quaternion.identity);
        MyTransform = MyGameObject.transform;
        MyTransform.parent = Locator.CharacterContainer;
    }
}
