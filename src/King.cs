/// <summary>
/// The king of a kingdom. Its stats come from its upgrade levels only.
/// </summary>
public class King : Entity {

	public King() : base (Type.KING, 0, 0, 0, 0) {
		ApplyUpdate (new MinionUpdate ());
	}

	public float GetLifeUpdate(int level) {
		return 200 + 20 * level;
	}

	public float GetDefenseUpdate(int level) {
		return 2 + level;
	}

	public float GetAttackUpdate(int level) {
		return 15 + 3 * level;
	}

	public override void ApplyUpdate(MinionUpdate update) {
		maxLife = GetLifeUpdate (update.life);
		life = maxLife;
		armor = GetDefenseUpdate (update.defense);
		weapon.dmg = GetAttackUpdate (update.attack);
	}
}
