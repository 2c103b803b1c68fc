/// <summary>
/// Knight unit with 90 life, 3 armor, 12 damage and spawn time 20.
/// </summary>
public class Knight : Entity {

	public Knight() : base (Type.KNIGHT, 90, 3, 12, 20) {
	}
}
