// Stands in for the Sonic Ether Natural Bloom & Dirty Lens demo (bloom demo scene script): the type
// SENBDLGlobal holds a reference to; nothing reads it.
using UnityEngine;

public class SENBDLMainCube : MonoBehaviour
{
}
