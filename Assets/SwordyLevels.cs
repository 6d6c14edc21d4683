/// <summary>
/// Levels by name, with None first, then arenas and game modes, two video levels, a keep arena, the
/// overworld map and a test level.
/// </summary>
public enum SwordyLevels {
	None,

	OctopusArena,
	BlackPeakArena,
	WhitePeakArena,
	DesertRuinArena,
	OasisFallsArena,
	GuardiansArena,
	LudusDeathmatch,
	LudusHorde,
	UndergroundArena,
	ForrestSportsball,
	ForrestCamp,
	OctopusArenaHordeTest,

	Video_Trailer,
	Video_Gameplay,
	KeepArena,
	OverworldMap,
	TestLevel
}
