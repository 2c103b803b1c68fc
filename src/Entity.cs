/// <summary>
/// Stats shared by units, kings, buildings, traps and spells; subclasses set their type and
/// numbers.
/// </summary>
[System.Serializable]
public class Entity {

	public enum Type { NOTHING = 0, ARCHER = 1, SOLDIER = 2, PRIEST = 4, KNIGHT = 5, ROGUE = 6, KING, BUILDING, TRAP }

	[System.Serializable]
	public class Weapon {
		public float dmg;
	}

	public Type type;
	public float life;
	public float maxLife;
	public float armor;
	public Weapon weapon = new Weapon ();
	// A minion's mana cost; a spell's recharge in seconds.
	public float timeSpawn;

	protected Entity(Type type, float life, float armor, float dmg, float timeSpawn) {
		this.type = type;
		this.life = life;
		this.maxLife = life;
		this.armor = armor;
		this.weapon.dmg = dmg;
		this.timeSpawn = timeSpawn;
	}

	/// <summary>
	/// Each level bought adds 10 life, 1 armor and 2 damage, and takes 0.5 off the mana cost.
	/// </summary>
	public virtual void ApplyUpdate(MinionUpdate update) {
		maxLife += 10 * update.life;
		life = maxLife;
		armor += update.defense;
		weapon.dmg += 2 * update.attack;
		timeSpawn -= 0.5f * update.spawnTime;
	}

	/// <summary>
	/// A copy with its own life and weapon, so each spawned unit is hurt on its own.
	/// </summary>
	public Entity Copy() {
		Entity copy = (Entity)MemberwiseClone ();
		copy.weapon = new Weapon ();
		copy.weapon.dmg = weapon.dmg;
		return copy;
	}
}
