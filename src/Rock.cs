public class Rock : Spell {

	public float mass;

	public Rock() : base (TypeSpell.ROCK, 20, 10, 20) {
		mass = 20;
	}
}
