using System.Collections.Generic;

/// <summary>
/// Upgrade levels bought for one spell, one Pair (stat key, level) per stat.
/// </summary>
[System.Serializable]
public class SpellUpdate {
	public Spell.TypeSpell type;
	public List<Pair> values = new List<Pair> ();

	public int GetValue(string key) {
		return values.Find (p => p.key == key).value;
	}

	/// <summary>
	/// Each level bought adds 50. Example: three levels bought make the next cost 200.
	/// </summary>
	public int GetGoldCost() {
		int levels = 0;
		foreach (Pair p in values) {
			levels += p.value;
		}
		return 50 * (1 + levels);
	}
}
