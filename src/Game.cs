using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The whole saved progress of the signed-in user. A new Game is a fresh start.
/// </summary>
[System.Serializable]
public class Game {

	public static Game game;
	public static LanguageUtils Language;

	public Player player;
	public Skirmish skirmish;
	public Scenario currentScenario;
	public int current_world = 1;
	public float soundValue = 1;
	public string userIdGooglePlay;
	public List<Entity.Type> minionsUnlocked;
	public List<Spell.TypeSpell> spellsUnlocked;
	public GameKernel gameKernel = new GameKernel ();
	public List<ScenarioResult> results = new List<ScenarioResult> ();

	/// <summary>
	/// A new game: level 1, 500 gold, and a kingdom with a few blocks, guardians, a chest and a
	/// cannon still to place.
	/// </summary>
	public Game() {
		player = new Player ("Player");
		player.gold = 500;
		player.kingdom = new Kingdom ();
		player.kingdom.name = "Kingdom";
		player.kingdom.world = 1;
		player.kingdom.playerX = 92;
		player.kingdom.guardians = new List<Guardian> {
			new Guardian { minion = Entity.Type.SOLDIER },
			new Guardian { minion = Entity.Type.SOLDIER },
			new Guardian { minion = Entity.Type.ARCHER }
		};
		player.kingdom.blocks = new List<Block> {
			new Block { type = Block.Type.block9 },
			new Block { type = Block.Type.block9 },
			new Block { type = Block.Type.stone1 }
		};
		player.kingdom.traps = new List<TrapBuilding> {
			new TrapBuilding { type = Trap.TrapType.CHEST },
			new TrapBuilding { type = Trap.TrapType.CANNON }
		};
		minionsUnlocked = new List<Entity.Type> { Entity.Type.SOLDIER, Entity.Type.ARCHER, Entity.Type.KNIGHT };
		spellsUnlocked = new List<Spell.TypeSpell> { Spell.TypeSpell.ROCK, Spell.TypeSpell.FIREBALL, Spell.TypeSpell.SHIELD };
		player.minions = new List<Entity.Type> (minionsUnlocked);
		// An opponent's AI casts these; it has no use for a shield.
		player.spells = new List<Spell.TypeSpell> { Spell.TypeSpell.ROCK, Spell.TypeSpell.FIREBALL };
	}

	public static void SaveGame() {
		FirebaseUsersManager.GetInstance ().SaveData ();
	}

	public static void Load(string json) {
		game = Deserialize (json);
	}

	/// <summary>
	/// Replace keeps the new-game lists made by the constructor out of a loaded game.
	/// </summary>
	public static Game Deserialize(string json) {
		return JsonConvert.DeserializeObject<Game> (json, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
	}

	public static string GetSpellName(Spell.TypeSpell type) {
		return Language.GetText ("idSpell" + type);
	}

	public List<Entity> LoadMinions() {
		return LoadManager.GetInstance ().LoadMinions ();
	}

	/// <summary>
	/// A fresh copy of the base unit, without upgrades.
	/// </summary>
	public Entity GetMinion(Entity.Type type) {
		return LoadMinions ().Find (e => e.type == type).Copy ();
	}

	/// <summary>
	/// Every spell, fresh and without upgrades.
	/// </summary>
	public List<Spell> GetSpells() {
		return new List<Spell> { new Rock (), new Spell (Spell.TypeSpell.FIREBALL, 30, 15, 40), new Shield () };
	}

	/// <summary>
	/// The quests of world 1, in play order.
	/// </summary>
	public List<Scenario> LoadScenarios() {
		return JsonConvert.DeserializeObject<List<Scenario>> (Resources.Load<TextAsset> ("Scenarios/world1").text);
	}

	public ScenarioResult GetResult(int world, int stage) {
		return results.Find (r => r.world == world && r.stage == stage);
	}

	public bool IsCompleted(int world, int stage) {
		ScenarioResult result = GetResult (world, stage);
		return result != null && result.completed;
	}

	public int GetStars(int world, int stage) {
		ScenarioResult result = GetResult (world, stage);
		return result == null ? 0 : result.stars;
	}

	/// <summary>
	/// Records a win; a replay keeps the best stars.
	/// </summary>
	public void CompleteScenario(int world, int stage, int stars) {
		ScenarioResult result = GetResult (world, stage);
		if (result == null) {
			result = new ScenarioResult { world = world, stage = stage };
			results.Add (result);
		}
		result.completed = true;
		result.stars = Math.Max (result.stars, stars);
	}

	/// <summary>
	/// How many of each guardian, block and trap a kingdom may own.
	/// </summary>
	public ConstructionsLevels GetConstructionLevel() {
		ConstructionsLevels levels = new ConstructionsLevels ();
		levels.guardians = new List<ConstructionsLevels.MinionsValue> ();
		foreach (Entity.Type type in new[] { Entity.Type.SOLDIER, Entity.Type.ARCHER, Entity.Type.KNIGHT, Entity.Type.ROGUE, Entity.Type.PRIEST }) {
			levels.guardians.Add (new ConstructionsLevels.MinionsValue (type, 3));
		}
		levels.blocks = new List<ConstructionsLevels.BlockValue> ();
		foreach (Block.Type type in new[] { Block.Type.block9, Block.Type.block12, Block.Type.block13, Block.Type.stone1, Block.Type.stone2, Block.Type.stone3 }) {
			levels.blocks.Add (new ConstructionsLevels.BlockValue (type, 5));
		}
		levels.traps = new List<ConstructionsLevels.TrapValue> {
			new ConstructionsLevels.TrapValue (Trap.TrapType.CANNON, 2),
			new ConstructionsLevels.TrapValue (Trap.TrapType.CHEST, 1)
		};
		return levels;
	}
}
