/*
 * Turns a damage event into a blood splat in the character's color, placed at the first collision
 * contact and aimed at Target.
 */
using UnityEngine;
using Zenject;

public class LogoBloodController : MonoBehaviour
{
	public LogoBloodSplatter	Splatter;
	public Transform			Target;

	public void HandleDamageTaken (ICharacterDamageAssociation value)
	{
		Splatter.DoSplatter(value.Character.VisualOption.Color, Target, value.Damage.Collision.contacts[0].point);
	}
}
