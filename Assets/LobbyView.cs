/*
 * References to the lobby's inner and outer doors and its pressure plate.
 */
using UnityEngine;

public class LobbyView : MonoBehaviour
{
	public Transform InnerDoor;
	public Transform OuterDoor;
	public BoxCollider PressurePlate;
}
