/// <summary>
/// Upgrade levels bought for one unit type (or the king).
/// </summary>
[System.Serializable]
public class MinionUpdate {
	public Entity.Type type;
	public int attack;
	public int defense;
	public int life;
	public int spawnTime;

	/// <summary>
	/// Each level bought adds 50. Example: two levels bought make the next cost 150.
	/// </summary>
	public int GetCostGold() {
		return 50 * (1 + attack + defense + life + spawnTime);
	}
}
