/*
 * Fixed per-level configuration. BaseLevelModel exposes the values behind ILevelModel with
 * protected setters, and each subclass sets every one of them once in its constructor. The level
 * classes in this document take an ILevelModel in their constructors, and the model supplies the
 * scene name, menu position and feature switches for that level. The deathmatch variants share one
 * profile. The horde and sportsball variants turn weather off, and the camp and map variants turn
 * everything off.
 */
using UnityEngine;

public class BaseLevelModel : ILevelModel
{
    /// <summary>
    /// A world position tied to the level's menu; most models here use height 100, while the camp
    /// and map models use 50.
    /// </summary>
    public Vector3 MenuLocation { get; protected set; }
    /// <summary>
    /// Name of the Unity scene to load. Most subclasses take it from ToString on a SwordyLevels
    /// member, so the scene must carry exactly that member's name; a few use a string literal
    /// instead.
    /// </summary>
    public string SceneName { get; protected set; }
    /// <summary>
    /// Every model in this file sets this to false.
    /// </summary>
    public bool SunEnabled { get; protected set; }
    public bool WindEnabled { get; protected set; }
    public bool RainEnabled { get; protected set; }
    /// <summary>
    /// Only the sportsball, camp and map models in this file set this false; every deathmatch and
    /// horde model sets it true.
    /// </summary>
    public bool CharacterDamageEnabled { get; protected set; }
    /// <summary>
    /// Killstreaks stay on for sportsball even though damage is off there; only the camp and map
    /// models turn them off.
    /// </summary>
    public bool KillstreakEnabled { get; protected set; }
}

public class OctopusDeathmatchModel : BaseLevelModel
{
    public OctopusDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.OctopusArena.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class BlackPeakDeathmatchModel : BaseLevelModel
{
    public BlackPeakDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.BlackPeakArena.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class WhitePeakDeathmatchModel : BaseLevelModel
{
    public WhitePeakDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.WhitePeakArena.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class LudusDeathmatchModel : BaseLevelModel
{
    public LudusDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        // A literal rather than a SwordyLevels member. LudusHordeModel uses the same literal, so
        // both modes load the same scene and differ only in their switches.
        SceneName = "LudusArena";
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class GuardiansDeathmatchModel : BaseLevelModel
{
    public GuardiansDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = "GuardiansArena";
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class UndergroundDeathmatchModel : BaseLevelModel
{
    public UndergroundDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = "UndergroundArena";
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class DesertRuinDeathmatchModel : BaseLevelModel
{
    public DesertRuinDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.DesertRuinArena.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class OasisFallsDeathmatchModel : BaseLevelModel
{
    public OasisFallsDeathmatchModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.OasisFallsArena.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class ForrestSportsballModel : BaseLevelModel
{
    public ForrestSportsballModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.ForrestSportsball.ToString();
        SunEnabled = false;
        // Sportsball disables wind and rain, while the deathmatch models enable both.
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = false;
        KillstreakEnabled = true;
    }
}

public class ForrestCampModel : BaseLevelModel
{
    public ForrestCampModel()
    {
        // Camp sits at height 50 rather than 100 and, like the map model, switches every feature
        // off.
        MenuLocation = new Vector3(0, 50, 0);
        SceneName = SwordyLevels.ForrestCamp.ToString();
        SunEnabled = false;
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = false;
        KillstreakEnabled = false;
    }
}

public class OctopusArenaHordeTestModel : BaseLevelModel
{
    public OctopusArenaHordeTestModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        // The horde test keeps the deathmatch damage and killstreak settings but has no weather.
        SceneName = SwordyLevels.OctopusArenaHordeTest.ToString() ;
        SunEnabled = false;
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class LudusHordeModel : BaseLevelModel
{
    public LudusHordeModel()
    {
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = "LudusArena";
        SunEnabled = false;
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}

public class MapLevelModel : BaseLevelModel
{
    public MapLevelModel()
    {
        MenuLocation = new Vector3(0, 50, 0);
        SceneName = SwordyLevels.OverworldMap.ToString() ;
        SunEnabled = false;
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = false;
        KillstreakEnabled = false;
    }
}

public class TestLevelModel : BaseLevelModel
{
    public TestLevelModel()
    {
        // The test level copies the deathmatch profile value for value.
        MenuLocation = new Vector3(0, 100, 0);
        SceneName = SwordyLevels.TestLevel.ToString();
        SunEnabled = false;
        WindEnabled = true;
        RainEnabled = true;
        CharacterDamageEnabled = true;
        KillstreakEnabled = true;
    }
}
