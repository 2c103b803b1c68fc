using System.Collections.Generic;

/// <summary>
/// A quest stage: a computer kingdom, the units and spells it uses, and the reward for beating it.
/// </summary>
[System.Serializable]
public class Scenario {
	public string title;
	public int world;
	public int stage;
	// Enemy level: also the number of random upgrade points per enemy unit.
	public int level;
	public Kingdom kingdom;
	public List<Entity.Type> enemies;
	public List<Spell.TypeSpell> spells;
	public Bounty reward;
	public float frecuencySpawn;
	public List<Dialog> dialogs;
}
