// Stands in for MeleeWeaponTrail (sword-trail effect script): the component the weapon view names; no
// trail is drawn.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
}
