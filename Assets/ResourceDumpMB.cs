/*
 * Serves as a single scene-wide holder of inspector-assigned prefabs, views, materials and
 * resource components, reached through the static Instance. Awake keeps the first instance and
 * destroys the GameObject of any later one, then looks up the human textures component among its
 * children. The public fields are plain references grouped by inspector headers, and nothing in
 * this class reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Assets.Components.System.Menu.ExpoModeControlsMenu;
using Assets.Components.Objects.Feather;

public class ResourceDumpMB : MonoBehaviour {
    /// <summary>
    /// Headers only group the fields in the inspector and have no effect at runtime.
    /// </summary>
    [Header("System")]
    public Camera MainCamera;
    public GameObject AudioManager;
    public WeatherController Weather;
    public SystemMenuView SystemMenuPrefab;
    public ExpoModeControlsMenuViewMB ExpoModeControlsMenuPrefab;
    public EventSystem EventSystemPc;
    public EventSystem EventSystemXboxOne;
    public VibrationValues VibrationValues;
    public PauseMenuView PauseMenuPrefab;
    public MaterialVisualManager MaterialResources;
    public MaterialToolsMB MaterialTools;
    public AudioMixerControllerMB AudioMixer;
    public WeaponResourcesMB WeaponResources;
    public ResolutionOption ResolutionOptionPrefab;

    [Header("Character")] 
    public GameObject CharacterPrefabStandardHuman;
    public GameObject CharacterPrefabDrone;
    public GameObject CharacterPrefabTf2Heavy;
    public GameObject SoulPrefab;

    [Header("Player")]
    public GameObject MenuBubblePrefab;

    [Header("Console")]
    public GameObject DevConsoleDevMenuCameraPrefab;
    public GameObject DevConsoleCategoryButtonPrefab;
    public GameObject DevConsoleSubCategoryButtonPrefab;
    public GameObject DevConsoleBaseCategoryPanelPrefab;
    public GameObject TerminalDebugTextPrefab;
    public PlayerDeviceDebugPanelViewMB PlayerDeviceDebugPanelView;

    [Header("Effects")]
    public ProjectorView BloodSplatterPrefab;
    public ProjectorView BloodPuddlePrefab;
    public GameObject BloodSplashPrefab;
    public GameObject BloodDripsPrefab;
    public GameObject BloodDripPuddlePrefab;

    [Header("Objects")] 
    public GameObject GoldCoinPrefab;
    public GameObject CrownEquipmentPrefab;
    public GameObject CrownStaticPrefab;
    public GameObject SpikeDoorPrefab;
    public FollowTransform VictoryPrefab;
    public GameObject DebugVisualPrefab;
    public GameObject DrumPrefab;
    public GameObject LeverPrefab;
    public FeatherViewRefMB FeatherPrefab;
    public GameObject SkullPrefab;

	[Header("Armour")] 
	public List<GameObject> ArmorPrefabs;
	public EquipmentController ArmourHead;
	public EquipmentController ArmourShoulderRight;
	public EquipmentController ArmourShoulderLeft;
	public EquipmentController ArmourArmRightUpper;
	public EquipmentController ArmourArmRightLower;
	public EquipmentController ArmourArmLeftUpper;
	public EquipmentController ArmourArmLeftLower;
	public EquipmentController ArmourTorso;
	public EquipmentController ArmourLegRightUpper;
	public EquipmentController ArmourLegRightLower;
	public EquipmentController ArmourLegLeftUpper;
	public EquipmentController ArmourLegLeftLower;

    [Header("PhysicsMaterials")]
    public PhysicMaterial PhysicsMaterialFeet;
    public PhysicMaterial PhysicsMaterialMan;

    [Header("Tribe Masks")]
    public TribeMaskResources TribeMaskChicken;

    [Header("Match Results")]
    public MatchResultsViewRefMB DeathmatchResultsPrefab;
    public GameObject CharacterStatue;

    [Header("Match Results")]
    public GameObject DebugCubePrefab;

    /// <summary>
    /// This is exposed as the interface but is filled from the concrete HumanTextures component
    /// that Awake finds.
    /// </summary>
    public IHumanTextures HumanTextures { get; private set; }

    /// <summary>
    /// Set by the first instance to awake; any later instance destroys itself instead of replacing
    /// it.
    /// </summary>
    public static ResourceDumpMB Instance { get; private set; }

    public void Awake() {
        // The Instance != this check lets a repeated Awake call on the kept object pass through
        // and refresh HumanTextures instead of destroying it.
        if (Instance != null && Instance != this) {
            // Destroys the whole GameObject, not just this component, so everything else on the
            // duplicate goes too.
            Destroy(gameObject);
            return;
        }

        Instance = this;

        // GetComponentInChildren searches this object and its active children, and returns null
        // when none of them holds a HumanTextures component.
        HumanTextures = GetComponentInChildren<HumanTextures>();
    }
}
