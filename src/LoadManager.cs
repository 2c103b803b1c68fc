/*
 * Loads the five minion definitions from JSON text assets under Resources through a lazily created
 * singleton and caches them in a static list. The first call deserializes each file as its
 * concrete subtype, and later calls return that same shared list, so changes made by callers
 * persist. A missing asset throws before anything is cached, so the next call tries again.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class LoadManager {
	private static LoadManager _instance;
	private static List<Entity> entity = new List<Entity> ();

	private LoadManager(){
	}

	public static LoadManager GetInstance(){
		if (_instance == null) {
			_instance = new LoadManager ();
		}
		return _instance;
	}

	public List<Entity> LoadMinions(){
		if (entity.Count > 0) {
			return entity;
		}
		string rutaSoldier = "Minions/soldier";
		string rutaArcher = "Minions/archer";
		string rutaKnight = "Minions/knight";
		string rutaRogue = "Minions/rogue";
		string rutaPriest = "Minions/priest";
		List<Entity> entities = new List<Entity>();
		Entity soldier = JsonConvert.DeserializeObject<Soldier> (Resources.Load<TextAsset> (rutaSoldier).text);
		entities.Add (soldier);
		Entity archer = JsonConvert.DeserializeObject<Archer> (Resources.Load<TextAsset> (rutaArcher).text);
		entities.Add (archer);
		Entity knight = JsonConvert.DeserializeObject<Knight> (Resources.Load<TextAsset> (rutaKnight).text);
		entities.Add (knight);
		Entity rogue = JsonConvert.DeserializeObject<Rogue> (Resources.Load<TextAsset> (rutaRogue).text);
		entities.Add (rogue);
		Entity priest = JsonConvert.DeserializeObject<Priest> (Resources.Load<TextAsset> (rutaPriest).text);
		entities.Add (priest);
		// Filled only once all five files have loaded, so the cache never holds a partial set.
		entity.AddRange (entities);
		return entity;
	}
}
