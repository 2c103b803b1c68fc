/// <summary>
/// Archer unit: 40 life, no armor, 6 damage, costs 12 mana.
/// </summary>
public class Archer : Entity {

	public Archer() : base (Type.ARCHER, 40, 0, 6, 12) {
	}
}
