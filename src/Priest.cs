/// <summary>
/// Priest unit with 40 life, no armor, 5 damage and spawn time 16.
/// </summary>
public class Priest : Entity {

	public Priest() : base (Type.PRIEST, 40, 0, 5, 16) {
	}
}
