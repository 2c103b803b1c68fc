/// <summary>
/// Stops enemy fireballs for duration seconds.
/// </summary>
public class Shield : Spell {

	public float duration = 5;

	public Shield() : base (TypeSpell.SHIELD, 25, 20, 0) {
	}

	/// <summary>
	/// Only DURATION is answered here; other keys fall back to Spell's recharge or damage.
	/// </summary>
	public override float GetValue(string key) {
		return key == DURATION ? duration : base.GetValue (key);
	}

	public override void Raise(string key, int level) {
		if (key == DURATION) {
			// Each level adds one second: two levels turn the base 5 into 7.
			duration += level;
		} else {
			base.Raise (key, level);
		}
	}
}
