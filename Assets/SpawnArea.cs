/*
 * Spawn-area component whose setup, spawn and new-character methods all have empty bodies.
 */
using UnityEngine;

public class SpawnArea : MonoBehaviour
{
    public void Setup(IVisualOptionManager visualOptions)
    {
    }

    public void SpawnPlayer(ICharacterController pc)
    {
    }

    public void SetupNewCharacter(IPlayerController player, bool colorDone)
    {
    }
}
