using System.Collections.Generic;

/// <summary>
/// A player's progress: level, gold, kingdom and upgrades. Also used for computer kings.
/// </summary>
[System.Serializable]
public class Player {
	public string name;
	public int level = 1;
	public int exp;
	public int gold;
	public bool isTutorial;
	public Kingdom kingdom;
	//upgrades
	public List<MinionUpdate> updates = new List<MinionUpdate> ();
	public MinionUpdate kingUpdate = new MinionUpdate { type = Entity.Type.KING };
	public List<SpellUpdate> spellUpdates = new List<SpellUpdate> ();
	public int manaRegenerationUpdate;
	public int manaUpdate;
	public float mana_regeneration_base = 5;
	//what it fights with
	public List<Entity.Type> minions;
	public List<Spell.TypeSpell> spells;

	public Player(string name) {
		this.name = name;
	}

	public int GetExpMaximum() {
		return (int)Levels.GetExpForLevel (level);
	}

	/// <summary>
	/// One point per level above 1, minus the points spent on king life, mana regeneration and mana.
	/// </summary>
	public int GetSkillPointsAvailable() {
		return (level - 1) - (kingUpdate.life + manaRegenerationUpdate + manaUpdate);
	}

	public float GetMana() {
		return 100 + 10 * manaUpdate;
	}

	public float GetManaRegeneration() {
		return GetManaRegeneration (manaRegenerationUpdate);
	}

	/// <summary>
	/// Mana per second: the base plus one per level bought.
	/// </summary>
	public float GetManaRegeneration(int update) {
		return mana_regeneration_base + update;
	}

	/// <summary>
	/// The stored upgrade of a type, added when missing, so callers may raise it in place.
	/// </summary>
	public MinionUpdate GetUpdate(Entity.Type type) {
		MinionUpdate update = updates.Find (u => u.type == type);
		if (update == null) {
			update = new MinionUpdate { type = type };
			updates.Add (update);
		}
		return update;
	}

	public Entity GetMinion(Entity.Type type) {
		Entity minion = Game.game.GetMinion (type);
		minion.ApplyUpdate (GetUpdate (type));
		return minion;
	}

	public Trap GetTrap(Trap.TrapType type) {
		if (type == Trap.TrapType.CHEST) {
			return new Chest ();
		}
		return new Cannon ();
	}

	public SpellUpdate GetSpellUpdate(Spell.TypeSpell type) {
		SpellUpdate update = spellUpdates.Find (u => u.type == type);
		if (update == null) {
			update = new SpellUpdate { type = type };
			update.values.Add (new Pair (type == Spell.TypeSpell.SHIELD ? Spell.DURATION : Spell.DAMAGE, 0));
			update.values.Add (new Pair (Spell.RECHARGE, 0));
			spellUpdates.Add (update);
		}
		return update;
	}

	public void UpdateSpell(SpellUpdate update, string key) {
		update.values.Find (p => p.key == key).value++;
	}

	/// <summary>
	/// A fresh spell with this player's upgrade levels applied.
	/// </summary>
	public Spell GetSpell(Spell.TypeSpell type) {
		Spell spell = Game.game.GetSpells ().Find (s => s.typeSpell == type);
		foreach (Pair p in GetSpellUpdate (type).values) {
			spell.Raise (p.key, p.value);
		}
		return spell;
	}

	/// <summary>
	/// Levels up while exp reaches the level's maximum; the rest carries over. Level 10 is the last.
	/// </summary>
	public void AddBounty(Bounty bounty) {
		gold += bounty.gold;
		exp += bounty.exp;
		while (Levels.GetExpForLevel (level + 1) > 0 && exp >= GetExpMaximum ()) {
			exp -= GetExpMaximum ();
			level++;
		}
	}
}
