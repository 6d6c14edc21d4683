/*
 * Gathers game-wide constants in one static class: layer indices and masks, tag strings, character
 * and soul prefabs, version and scene names, web addresses, and idle-input timeouts. The layer
 * values are resolved from layer names once, when the class is first used. The prefab properties
 * instead read ResourceDumpMB.Instance on every access.
 */
using System;
using UnityEngine;

internal static class GameConfig
{
	
	#region Layers
	/// <summary>
	/// Runs once during static initialization. NameToLayer returns -1 for an unknown layer name, so
	/// these single-layer fields hold layer indices, not bit masks.
	/// </summary>
	private static readonly int _characterLayer = LayerMask.NameToLayer( "Character" );
	public static int CharacterLayer { get { return _characterLayer; } }
	
	private static readonly int _characterLocationsLayer = LayerMask.NameToLayer( "CharacterLocations" );
	public static int CharacterLocationsLayer { get { return _characterLocationsLayer; } }
	
	private static readonly int _enemyLayer = LayerMask.NameToLayer( "Enemy" );
	public static int EnemyLayer { get { return _enemyLayer; } }
	
	private static readonly int _objectLayer = LayerMask.NameToLayer( "Object" );
	public static int ObjectLayer { get { return _objectLayer; } }
	
	/// <summary>
	/// Unlike the fields above, this is a bit mask with one bit per layer, which is the form
	/// raycasts take. For example, layers 8, 9 and 10 give 256 | 512 | 1024 = 1792.
	/// </summary>
	private static readonly int _environmentLayerMask = ( 1 << LayerMask.NameToLayer( "Environment" ) ) | ( 1 << LayerMask.NameToLayer( "Obstacle" ) | ( 1 << LayerMask.NameToLayer( "Stairs" ) ) );
	public static int EnvironmentLayerMask { get { return _environmentLayerMask; } }
	
	/// <summary>
	/// The Stairs bit is also part of EnvironmentLayerMask, so this mask picks out stairs alone
	/// within that set.
	/// </summary>
	private static readonly int _stairsLayerMask = ( 1 << LayerMask.NameToLayer( "Stairs" ) );
	public static int StairsLayerMask { get { return _stairsLayerMask; } }
	
	private static readonly int _weaponLayer = LayerMask.NameToLayer( "Weapon" );
	public static int WeaponLayer { get { return _weaponLayer; } }
	
	private static readonly int _breakableLayer = LayerMask.NameToLayer( "Breakable" );
	public static int BreakableLayer { get { return _breakableLayer; } }
	
	private static readonly int _characterInteractionLayer = LayerMask.NameToLayer( "CharacterInteraction" );
	public static int CharacterInteractionLayer { get { return _characterInteractionLayer; } }
	#endregion
	
	#region Tags
	/// <summary>
	/// Tags are plain literals returned on each get, and must match the tag names set on objects in
	/// the scene.
	/// </summary>
	public static string CharacterTag { get { return "Character"; } }
	public static string WeaponTag { get { return "Weapon"; } }
	public static string CorpseTag { get { return "Corpse"; } }
	public static string BallTag{ get{return "Ball";}}
	public static string FlagTag{ get{return "Flag";}}
	#endregion
	
	/// <summary>
	/// Each get goes through ResourceDumpMB.Instance, so that instance must exist at access time,
	/// unlike the layer values cached above.
	/// </summary>
	public static GameObject CharacterPrefabStandardHuman { get { return ResourceDumpMB.Instance.CharacterPrefabStandardHuman; } }
	public static GameObject CharacterPrefabDrone { get { return ResourceDumpMB.Instance.CharacterPrefabDrone; } }
	public static GameObject CharacterPrefabTf2Heavy { get { return ResourceDumpMB.Instance.CharacterPrefabTf2Heavy; } }
	/// <summary>
	/// The Statue property reads the instance's CharacterStatue member.
	/// </summary>
	public static GameObject CharacterPrefabStatue { get { return ResourceDumpMB.Instance.CharacterStatue; } }
	public static GameObject SoulPrefab { get { return ResourceDumpMB.Instance.SoulPrefab; } }

	public static string Version{ get{
			return "0.0.36";
	}}

	public static string VersionUpdateScene
	{
		get { return "VersionUpdate"; }
	}

	public static string DemoVersionUrl
	{
		get { return "http://game-site.example/pressbuild/version"; }
	}

	public static string UpdateUrl
	{
		get { return "http://www.game-site.example/pressbuild/update"; }
	}

	public static string SwordyWebUrl
	{
		get { return "http://www.game-site.example"; }
	}

	public static string DevblogUrl
	{
        get { return "http://www.studio-site.example"; }
	}

	public static string NewsletterUrl
    {
        get { return "http://newsletter.example/signup";}
	}

    public static string TwitterUrl
    {
        get { return "http://www.twitter.com/studio_account"; }
    }

	public static string FeedbackUrl
	{
		get { return string.Empty; }
	}

	public static string BugsUrl
	{
		get { return "http://bugs.example/report"; }
	}

    public static string CommunityForumUrl
    {
        get { return "http://community.studio-site.example"; }
    }

    /// <summary>
    /// This is a public mutable field rather than a read-only property, so any code can reassign it
    /// at runtime. It is a float, while the kill timeout below is an int.
    /// </summary>
    public static float NoInputTimeout = 45f;

    public static int NoInputKillTimeout { get { return 12; } }
}
