/// <summary>
/// A spell: mana is its cost, timeSpawn its recharge in seconds and weapon.dmg its damage.
/// </summary>
public class Spell : Entity {

	// NOTHING and NONE are one value: "no spell charged" lets the AI summon instead.
	public enum TypeSpell { ROCK, FIREBALL, SHIELD, NONE, NOTHING = NONE }

	// Stat keys of SpellUpdate.values, also keys of the language files.
	public const string DAMAGE = "idStatDamage";
	public const string RECHARGE = "idStatRecharge";
	public const string DURATION = "idStatDuration";

	public TypeSpell typeSpell;
	public float mana;

	public Spell(TypeSpell typeSpell, float mana, float recharge, float dmg) : base (Type.NOTHING, 0, 0, dmg, recharge) {
		this.typeSpell = typeSpell;
		this.mana = mana;
	}

	public virtual float GetValue(string key) {
		return key == RECHARGE ? timeSpawn : weapon.dmg;
	}

	/// <summary>
	/// Applies the upgrade levels of one stat: 5 damage or half a second less recharge per level.
	/// </summary>
	public virtual void Raise(string key, int level) {
		if (key == RECHARGE) {
			timeSpawn -= 0.5f * level;
		} else {
			weapon.dmg += 5 * level;
		}
	}
}
