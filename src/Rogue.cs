/// <summary>
/// Rogue unit with 45 life, 1 armor, 10 damage and spawn time 14.
/// </summary>
public class Rogue : Entity {

	public Rogue() : base (Type.ROGUE, 45, 1, 10, 14) {
	}
}
