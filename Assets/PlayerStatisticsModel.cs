using System.Collections.Generic;

/// <summary>
/// Plain state holder; the lists are replaced only here, so callers change them in place.
/// </summary>
public class PlayerStatisticsModel : IPlayerStatisticsModel
{
	public PlayerStatisticsModel(int lives)
	{
		Lives = lives;
        KillsPerLife = new List<List<ICharacterDamageAssociation>>();
        // Seeds the list for the first life, which the controller expects to exist.
        KillsPerLife.Add(new List<ICharacterDamageAssociation>());
        Deaths = new List<IDamageInfo>();
	}

	public int Lives { get; set; }
	public int KillTotal { get; set; }
	public int CoinTotal { get; set; }
    public List<List<ICharacterDamageAssociation>> KillsPerLife { get; private set; }
	public List<IDamageInfo> Deaths { get; private set; }
}
