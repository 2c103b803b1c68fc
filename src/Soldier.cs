/// <summary>
/// Soldier unit with 50 life, 1 armor, 8 damage and spawn time 10.
/// </summary>
public class Soldier : Entity {

	public Soldier() : base (Type.SOLDIER, 50, 1, 8, 10) {
	}
}
