/// <summary>
/// Rock spell costing 20 mana, with a 10-second recharge, 20 damage and mass 20.
/// </summary>
public class Rock : Spell {

	public float mass = 20;

	public Rock() : base (TypeSpell.ROCK, 20, 10, 20) {
	}
}
