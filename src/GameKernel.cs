/// <summary>
/// Upgrade caps of the game.
/// </summary>
[System.Serializable]
public class GameKernel {
	// Highest level of every minion and spell stat.
	public int minions_max_level_update = 10;
	// Highest kingdom distance.
	public int max_level_map_update = 5;
}
