using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The scene "Scenario": before the pending skirmish, choose the units and spells; the king then
	/// walks right into the start trigger and the battle loads.
	/// </summary>
	public static class ScenarioScene {
		public static void Build() {
			Scenes.MainCamera(0, 3, 10, false);
			GameObject sky = Make.Obj("Sky", null, 0, 3);
			sky.AddComponent<SpriteRenderer>();
			// A stand-in tile, replaced by the opponent's world tile at its place.
			GameObject tile = Make.Obj("Tile", null, 0, 4.55f);

			ScenarioMenuController menu = Make.Add<ScenarioMenuController>("ScenarioController", null, 8, 1);
			BoxCollider2D trigger = menu.gameObject.AddComponent<BoxCollider2D>();
			trigger.isTrigger = true;
			trigger.size = new Vector2(1, 6);
			menu.sky = sky;
			menu.tile = tile;
			menu.player = Figure("King", -4, 2);
			menu.player.AddComponent<BoxCollider2D>().size = new Vector2(2, 4);
			menu.player.AddComponent<Rigidbody2D>().isKinematic = true;
			menu.player.GetComponent<ScenarioMinionController>().enabled = false;
			// The chosen units walk from the left to the slots behind the king.
			menu.archer = Figure("Archer", -14, 1);
			menu.soldier = Figure("Soldier", -15, 1);
			menu.knight = Figure("Knight", -16, 1);
			menu.rogue = Figure("Rogue", -17, 1);
			menu.priest = Figure("Priest", -18, 1);
			menu.target1 = Make.Obj("Target1", null, -6, 1);
			menu.target2 = Make.Obj("Target2", null, -7.5f, 1);
			menu.target3 = Make.Obj("Target3", null, -9, 1);

			Transform canvas = Make.Obj("Canvas").transform;
			menu.minionsWindow = Make.Obj("MinionsWindow", canvas);
			menu.minionsView = Make.Obj("Minions", menu.minionsWindow.transform);
			Make.Button("Next", menu.minionsWindow.transform, menu, "OnClickNext");
			menu.exit = Make.Button("Exit", menu.minionsWindow.transform, menu, "OnClickExit");
			menu.spellsWindow = Make.Obj("SpellsWindow", canvas);
			menu.spellView = Make.Obj("Spells", menu.spellsWindow.transform);
			Make.Button("Previous", menu.spellsWindow.transform, menu, "OnClickPrevious");
			menu.fight = Make.Button("Start", menu.spellsWindow.transform, menu, "OnClickStart");
			menu.loading = Make.Add<Image>("Loading", canvas).gameObject;
			menu.loading.SetActive(false);
		}

		static GameObject Figure(string name, float x, float y) {
			GameObject figure = Make.Obj(name, null, x, y);
			Make.Add<SpriteRenderer>("Body", figure.transform).sprite = Resources.Load<Sprite>("Sprite/" + name.ToLower() + "-body");
			figure.AddComponent<ScenarioMinionController>();
			return figure;
		}
	}
}
