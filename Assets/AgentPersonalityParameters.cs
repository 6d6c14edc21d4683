/*
 * Holds the tuning values for one AI personality and loads them from an XML text asset under
 * Resources/Personalities. The field initializers act as defaults, because XmlSerializer builds
 * the object with its parameterless constructor and overwrites only the fields whose elements
 * appear in the XML. Fields are grouped by prefix for chasing, running away, fetching weapons,
 * throwing and melee range. The two flag enums name the destination and attack states that
 * Blackboard.CharacterBoard records.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

[XmlRoot("Personality")]
public class AgentPersonalityParameters
{
    public string personalityName = "Default";

    [Tooltip("modifier for the rate the curve falls off from the maximum for distance.Smaller = slower fall off.")]
    public float chase_falloffModifier = -0.25f;
    public float chase_notHoldingWeaponModifier = 0.5f;
    public float chase_targetHoldingWeaponModifier = 0.8f;

    public float runaway_healthFalloffModifier = 1.5f;
    public float runaway_distanceSkewness = 0.5f;
    public float runaway_distanceOffset = 5f;
    public float runaway_holdingWeaponModifier = 0.8f;

    public float getWeapon_weaponPriorityModifier = 1f;
    public float getWeapon_coolDown = 3f;
    public float getWeapon_falloffModifier = 16f;
    public float getWeapon_holdingWeaponModifier = 0.25f;
    public float getWeapon_idleThreshold = 0.7f;

    public float throw_throwCoolDown = 15f;
    public float throw_distanceRange = 10f;
    public float throw_optimalDistance = 20f;
    public float throw_maxAngle = 5;
    public float throw_minSpeed = 15f;

    public float punch_maxDistance = 6f;
    public float stab_maxDistance = 8f;
    public float swing_maxDistance = 12f;

	public float swing_pirouetteSpeed = .1f;



    /// <summary>
    /// Values are distinct powers of two so states can be combined as flags. None is 8 rather than
    /// 0, so a default-valued field holds no named state.
    /// </summary>
    [System.Flags]
    public enum DestinationState
    {
        GetWeapon = 1,
        ChasePlayer = 2,
        Runaway = 4,
        None = 8
    }

    [System.Flags]
    public enum AttackState
    {
        Stab = 1,
        Punch = 2,
        Swing = 4,
        None = 8,
        Throw = 16,
    }

		public static AgentPersonalityParameters LoadFromResources(string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(AgentPersonalityParameters));
			
			// The asset must exist and be a TextAsset; otherwise contents is null and reading text
			// throws NullReferenceException.
			TextAsset contents = Resources.Load("Personalities/" + fileName) as TextAsset;
			StringReader reader = new StringReader(contents.text);
			
			// The XML root element must be named Personality to match the XmlRoot attribute.
			return (AgentPersonalityParameters)(serializer.Deserialize(reader));
		}

}
