public class Trap : Entity {

	// NOTHING is no real kind: it is the default of every other button's trap type.
	public enum TrapType { NOTHING, CANNON, CHEST }

	public TrapType trapType;

	protected Trap(TrapType trapType, float life, float armor, float dmg) : base (Type.TRAP, life, armor, dmg, 0) {
		this.trapType = trapType;
	}
}
