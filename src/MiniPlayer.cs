/// <summary>
/// Public summary of a player, stored under "players" for finding opponents.
/// </summary>
public class MiniPlayer {
	public string name;
	public string idUserGooglePlay;
	public int level;
	public int exp;
	public int gold;
}
