/// <summary>
/// Gives its gold once per cooldown, or all at once when destroyed in battle.
/// </summary>
public class Chest : Trap {

	public Chest() : base (TrapType.CHEST, 40, 0, 0) {
	}

	/// <summary>
	/// Cooldown between openings, in milliseconds (one minute).
	/// </summary>
	public long GetTime() {
		return 60000;
	}

	public int GetGold() {
		return 10;
	}
}
