/*
 * Scene component exposing a level's serialized zone, environment views, results spot and overview
 * camera through IBaseLevelViewRef, with music fetched on Awake. On Start it loads the Base scene
 * asynchronously unless CancelLoadBaseScene was called first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseLevelViewRefMB : MonoBehaviour, IBaseLevelViewRef
{
	[SerializeField] private SwordyLevels _thisLevel;
	[SerializeField] private BaseScenes _baseToLoad;
	
	public LevelZone StandardLevelZoneRef;
	public GrassViewMB GrassRef;
	public OceanViewMB OceanRef;
	public SunProbeViewMB SunProbesRef;
	public SunViewMB SunRef;
	public RainViewMB RainRef;
	public WindViewMB WindRef;
	public EnvironmentClothViewMB ClothRef;
	public Transform ResultsLocationRef;
	public Transform OverviewCameraLocationRef;
	
	private bool _loadBaseSceneCancelled;

	public ILevelZone LevelZone { get { return StandardLevelZoneRef; } }
	public IWindChangeReceiver Grass { get { return GrassRef; } }
	public IWindChangeReceiver Ocean { get { return OceanRef; } }
	public ISunChangeReceiver SunProbes { get { return SunProbesRef; } }
	public ISunViewRef Sun { get { return SunRef; } }
	public IRainChangeReceiver Rain { get { return RainRef; } }
	public WindViewMB Wind { get { return WindRef; } }
	public IWindChangeReceiver Cloth { get { return ClothRef; } }
	public Transform ResultsLocation { get { return ResultsLocationRef; } }
	public Transform OverviewCameraLocation { get { return OverviewCameraLocationRef; } }
	public ILevelMusic Music { get; private set; }

	public void DestroySelf()
	{
		Destroy(gameObject);
	}

	private void Awake()
	{
		// Music is read from a BaseLevelMusicMB on this same GameObject.
		Music = GetComponent<BaseLevelMusicMB>();
	}

	public void Start()
	{
		if (!_loadBaseSceneCancelled)
		{
			// LoadSceneAsync uses single mode by default, replacing the currently loaded scenes.
			SceneManager.LoadSceneAsync(BaseScenes.Base.ToString());
		}
	}

	/// <summary>
	/// This only has an effect if it is called before this component's Start runs.
	/// </summary>
	public void CancelLoadBaseScene()
	{
		_loadBaseSceneCancelled = true;
	}
}
