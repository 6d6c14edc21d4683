/*
 * Keep arena settings: menu height 50, no sun, wind or rain, damage on and killstreaks off.
 */
using UnityEngine;

public class KeepArenaModel : BaseLevelModel
{
    public KeepArenaModel()
    {
        MenuLocation = new Vector3(0, 50, 0);
        SceneName = SwordyLevels.KeepArena.ToString();
        SunEnabled = false;
        WindEnabled = false;
        RainEnabled = false;
        CharacterDamageEnabled = true;
        KillstreakEnabled = false;
    }
}
