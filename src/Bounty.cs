/// <summary>
/// Experience and gold given for a kill or a battle.
/// </summary>
public class Bounty {
	public int exp;
	public int gold;
}
