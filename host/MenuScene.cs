using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The scene "Menu", the old main menu: stats, menu buttons and their windows, sky and ground
	/// tiles of the current world, the menu tutorial and units walking by.
	/// </summary>
	public static class MenuScene {
		public static void Build() {
			Scenes.MainCamera(0, 5, 10, false);
			MenuController menu = Make.Add<MenuController>("MenuController");
			menu.sky = Make.Add<SpriteRenderer>("Sky", null, 0, 5).gameObject;
			Scenes.Clouds("Clouds", 0);
			// Stand-in tiles, replaced by the current world's at their places.
			menu.tile1 = Make.Obj("Tile1", null, -32, 4.55f);
			menu.tile2 = Make.Obj("Tile2", null, 32, 4.55f);
			Make.Add<MenuEntityGeneratorController>("Generator", null, 14, 1);
			// Units walk left off the screen into this.
			Make.Add<DeleteTriggerController>("DeleteTrigger", null, -20, 2).gameObject.AddComponent<BoxCollider2D>().isTrigger = true;

			Transform canvas = Make.Obj("Canvas").transform;
			Scenes.Stats(Make.Obj("Stats", canvas).transform, out menu.nameTxt, out menu.gold, out menu.level, out menu.exp, out menu.maxExp, out menu.expBar);

			GameObject buttons = Make.Obj("Buttons", canvas);
			Make.Button("Quests", buttons.transform, menu, "OnClickQuests");
			menu.armyButton = Make.Button("Army", buttons.transform, menu, "OnClickArmy", true).gameObject;
			menu.spellButton = Make.Button("Spells", buttons.transform, menu, "OnClickSpells").gameObject;
			Make.Button("Settings", buttons.transform, menu, "OnClickSettings");
			Make.Button("FastGame", buttons.transform, menu, "OnClickFastGame");
			menu.windowQuest = Window("WindowQuest", canvas, "Quests", "CloseQuest", menu, "OnClickCloseQuest");
			menu.windowArmy = Window("WindowArmy", canvas, "Army", "CloseArmy", menu, "OnClickArmy", false);
			menu.spellBook = Window("SpellBook", canvas, "Spell book", "CloseSpells", menu, "OnClickCloseSpells");
			menu.windowSettings = Window("WindowSettings", canvas, "Settings", "CloseSettings", null, "Close", false);

			GameObject tutorial = Make.Obj("Tutorial", canvas);
			TutorialMenuController tutor = tutorial.AddComponent<TutorialMenuController>();
			tutor.text = Make.Text("Text", tutorial.transform);
			tutor.buttons = buttons;
			tutor.arrow = Make.Obj("Arrow", tutorial.transform);
			for (int i = 1; i <= 5; i++) {
				Make.Add<Image>("Arrow" + i, tutor.arrow.transform).enabled = false;
			}
		}

		/// <summary>A hidden window whose close button calls target (the window's motion when null).</summary>
		static GameObject Window(string name, Transform parent, string title, string close, Component target, string method, params object[] args) {
			EMOpenCloseMotion window = Make.Add<EMOpenCloseMotion>(name, parent);
			Make.Text("Title", window.transform, title);
			Make.Button(close, window.transform, target ?? window, method, args);
			window.gameObject.SetActive(false);
			return window.gameObject;
		}
	}
}
