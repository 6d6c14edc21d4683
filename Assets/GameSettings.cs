/// <summary>
/// Holds tuning values for lives, health, damage, kill streaks, fuel, temperature and fire effects,
/// weather particles and per-body-location damage multipliers. All of them are set by the
/// parameterless constructor. Only eight properties have public setters: KillStreakEnabled,
/// MaxDamage, ShowDamageDebug, WeatherOverride, PlayerCharacterType, FireCharacterDamage,
/// FireCharacterBurnRateMultiplier and WeatherMaxRainParticles. The rest cannot change after
/// construction.
/// </summary>
public class GameSettings : IGameSettings
{
	/// <summary>
	/// This constructor is the only place the values are assigned. Any property added later must be
	/// set here, or it keeps its default of 0, false or the first enum value.
	/// </summary>
	public GameSettings () 
    {
		MaxLives = 99;
		KillStreakEnabled = true;
		MaxDamage = 128f; //128
		MinCoinsForCrown = 1;
		ShowDamageDebug = false;
		WeatherOverride = false;
        // Starts at the same 2000 as the High preset. Unlike the three presets below it, this one
        // has a public setter.
        WeatherMaxRainParticles = 2000f; 
        WeatherMaxRainParticlesHigh = 2000f;
        WeatherMaxRainParticlesMed = 500f;
        WeatherMaxRainParticlesLow = 100f;
        SlowmoOnHitPrediction = true;
		CharacterHealth = 400f;
		PlayerCharacterType = CharacterType.Human;
		MatchProgressLifeTotalMultiplier = 1.25f;
		// The streak values are floats even where they read as counts, such as a total count of 3
		// and a maximum of 6.
		KillStreakTotalCount = 3f;
		KillStreakMaxTotal = 6f;
		MaxKillStreakAddStep = 0.9f;
		KillStreakStepEase = EaseType.Quadratic;
		KillStreakDecayStep = 0.1f;
		FuelPerKillMin = 8f;
		FuelPerKillMax = 16f;
		FuelMatchProgressMultiplier = 1f;
        FuelMax = 10f;
        FuelBurnRatePerSec = 1f;
        FuelDecayRatePerSec = 10f;
		// Each Min/Max pair here is ordered low to high: 60/150 per kill, 1.5/50 while active and
		// 20/300 while disabled. IgniteTemp of 200 sits well below TempMax of 1300.
		TempPerKillMin = 60f;
		TempPerKillMax = 150f;
		TempMatchProgressMultiplier = 1f;
		IgniteTemp = 200f;
		TempDecayEase = EaseType.Quartic;
		TempFireAddPerSec = 10f;
		TempMax = 1300f;
		TempDecayPerSecMinActive = 1.5f;
		TempDecayPerSecMaxActive = 50f;
		TempDecayPerSecMinDisabled = 20f;
		TempDecayPerSecMaxDisabled = 300f;
		// ShaderMaxTemp is on a far smaller scale than TempMax (3 against 1300), so the two are
		// not interchangeable.
		ShaderMaxTemp = 3f;
		ShaderTempEase = EaseType.Quartic;
		TempLightMaxRange = 10f;
		TempLightMaxIntensity = 4f;
		FireParticlesMin = 5f;
		FireParticlesMax = 200f;
		MaxFuelUnits = 5f;
		HeatParticlesMin = 1f;
		HeatParticlesMax = 100f;
		FireCharacterDamage = 5f;
		FireCharacterBurnRateMultiplier = 1f;
		TransferedTemperatureMultiplier = 0.2f;
        // Of the four body locations, only the head value differs from 1.
        HumanBodyLocationDamageMultiHead = 2f;
        HumanBodyLocationDamageMultiArm = 1f;
        HumanBodyLocationDamageMultiTorso = 1f;
        HumanBodyLocationDamageMultiLeg = 1f;
		CorpseDelayMinTime = 1f;
	}
	/// <summary>
	/// A private setter is used only in the constructor above, so each of these values is fixed for
	/// the life of the instance.
	/// </summary>
	public int MaxLives{get;private set;}
	public bool KillStreakEnabled{get;set;}
	public float MaxDamage { get; set; }
	public int MinCoinsForCrown { get; private set; }
	public bool ShowDamageDebug { get; set; }
	public bool WeatherOverride { get; set; }
	public bool SlowmoOnHitPrediction { get; private set; }
	public float CharacterHealth { get; private set; }
	public CharacterType PlayerCharacterType { get; set; }
	public float MatchProgressLifeTotalMultiplier{get;private set;}
	public float KillStreakTotalCount{get;private set;}
	public float KillStreakMaxTotal{get;private set;}
	public float MaxKillStreakAddStep{get;private set;}
	public EaseType KillStreakStepEase{get;private set;}
	public float KillStreakDecayStep{get;private set;}
	public float FuelPerKillMin{get;private set;}
	public float FuelPerKillMax{get;private set;}
	public float FuelMatchProgressMultiplier{get;private set;}
	public float FuelMax{get;private set;}
	public float FuelBurnRatePerSec{get;private set;}
	public float FuelDecayRatePerSec{get;private set;}
	public float TempPerKillMin{get;private set;}
	public float TempPerKillMax{get;private set;}
	public float TempMatchProgressMultiplier{get;private set;}
	public float IgniteTemp{get;private set;}
	public EaseType TempDecayEase{get;private set;}
	public float TempFireAddPerSec{get;private set;}
	public float TempMax{get;private set;}
	public float TempDecayPerSecMinActive{get;private set;}
	public float TempDecayPerSecMaxActive{get;private set;}
	public float TempDecayPerSecMinDisabled{get;private set;}
	public float TempDecayPerSecMaxDisabled{get;private set;}
	public float ShaderMaxTemp{get;private set;}
	public EaseType ShaderTempEase{get;private set;}
	public float TempLightMaxRange{get;private set;}
	public float TempLightMaxIntensity{get;private set;}
	public float FireParticlesMin{get;private set;}
	public float FireParticlesMax{get;private set;}
	public float HeatParticlesMin{get;private set;}
	public float HeatParticlesMax{get;private set;}
	public float MaxFuelUnits{get;private set;}
	public float FireCharacterDamage{get;set;}
	public float FireCharacterBurnRateMultiplier{get;set;}
	public float TransferedTemperatureMultiplier{get;private set;}
	public float WeatherMaxRainParticles{get;set;}
    public float WeatherMaxRainParticlesHigh { get; private set; }
    public float WeatherMaxRainParticlesMed { get; private set; }
    public float WeatherMaxRainParticlesLow { get; private set; }
    public float HumanBodyLocationDamageMultiHead { get; private set; }
    public float HumanBodyLocationDamageMultiArm { get; private set; }
    public float HumanBodyLocationDamageMultiTorso { get; private set; }
    public float HumanBodyLocationDamageMultiLeg { get; private set; }
	public float CorpseDelayMinTime{get;private set;}
}
