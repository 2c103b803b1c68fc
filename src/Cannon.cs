/// <summary>
/// Cannon trap; passes its kind and three numbers to Trap's constructor.
/// </summary>
public class Cannon : Trap {

	public Cannon() : base (TrapType.CANNON, 80, 2, 20) {
	}
}
