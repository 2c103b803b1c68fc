/*
 * Builds the hub scene: camera, sky, a single king on the EnemyBuilding layer, and the map around
 * it. A canvas follows whose Menu2Controller receives the stats, the menu, the build UI and each
 * window through its fields. Most windows go through Window, which gives them an
 * EMOpenCloseMotion, a StartClosed, a title, an opener button placed on another panel and
 * optionally a close button. The scene therefore starts with those windows active, and each closes
 * itself in its own Start. Build mode lives under BuildUI and is handed to BuildController, which
 * shares the map and the level-up window with the menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The hub "KingdomBuild": the player's kingdom with build mode, the menu and its windows.
	/// </summary>
	public static class HubScene {
		public static void Build() {
			Camera camera = Scenes.MainCamera(97, 8, 10, true);
			Scenes.Clouds("Sky", 90);
			// Only one king here, so the map below is generated from it alone; since its layer is
			// not "Enemy", its detector goes on EnemyDetector.
			PlayerKingdomController king = Prefabs.Unit<PlayerKingdomController>(Make.Obj("King"), "EnemyBuilding");
			GenerateMap map = Scenes.Map(camera.transform.Find("Background").GetComponent<SpriteRenderer>(), king.gameObject);

			// Menu2Controller comes first, so its Start opens the windows before they close themselves.
			GameObject canvas = Make.Obj("Canvas");
			Menu2Controller menu2 = canvas.AddComponent<Menu2Controller>();
			Transform ui = canvas.transform;
			// Lives on its own root object outside the canvas, so deactivating canvas panels
			// leaves it active.
			BuildController build = Make.Add<BuildController>("BuildController");

			// Fills six fields of menu2 through out parameters, with the new TopBar as parent.
			Scenes.Stats(Make.Obj("TopBar", ui).transform, out menu2.nameTxt, out menu2.gold, out menu2.level, out menu2.exp, out menu2.maxExp, out menu2.expBar);

			GameObject menu = Make.Obj("Menu", ui);
			// Kept for the detail window's close button, which reopens the menu through it.
			EMOpenCloseMotion menuMotion = menu.AddComponent<EMOpenCloseMotion>();
			menu2.menu = menu;
			Make.Button("FindGame", menu.transform, menu2, "FindSkirmishGame");
			Make.Button("Build", menu.transform, build, "OnClickBuilding");
			Make.Button("OpenRightBar", menu.transform, menu2, "OnClickOpenRightBar");

			// RightBar gets neither an opener nor a close button; it is handed to menu2 and build,
			// and later windows place their opener buttons on it.
			GameObject rightBar = Window(Make.Obj("RightBar", ui), null, "RightBar", false);
			menu2.rightBar = rightBar;

			GameObject detail = Make.Obj("Detail", ui);
			// Hidden by deactivation instead of StartClosed, so its motion is not asked to close
			// at start.
			detail.SetActive(false);
			WindowDetailController detailController = detail.AddComponent<WindowDetailController>();
			detailController.level = Make.Text("DetailLevel", detail.transform);
			detailController.player = Make.Text("DetailName", detail.transform);
			detailController.gold = Make.Text("DetailGold", detail.transform);
			Make.Button("Fight", detail.transform, detailController, "OnFight");
			// Two Calls sit on this button, added in order: first Close on the detail's motion,
			// then Open on the menu's, each with false as its argument so reflection picks their
			// bool overloads. Commands.Click runs a button's Calls in component order, so the
			// detail closes before the menu opens.
			Button closeDetail = Make.Button("CloseDetail", detail.transform, detail.AddComponent<EMOpenCloseMotion>(), "Close", false);
			Make.Wire(closeDetail.gameObject, menuMotion, "Open", false);
			menu2.detail = detail;

			menu2.modalPanel = Make.Obj("ModalPanel", ui);
			// Starts active and without a motion; menu2 and build both hold it through the chained
			// assignment below.
			GameObject levelUp = Make.Obj("LevelUpWindow", ui);
			WindowLevelUpController levelUpController = levelUp.AddComponent<WindowLevelUpController>();
			levelUpController.life = Make.Text("KingLife", levelUp.transform);
			levelUpController.manReg = Make.Text("ManaRegen", levelUp.transform);
			levelUpController.manaMax = Make.Text("ManaMax", levelUp.transform);
			levelUpController.buttonLife = Make.Button("KingLifeUp", levelUp.transform, levelUpController, "OnClickUpdateLife");
			levelUpController.buttonMana = Make.Button("ManaRegenUp", levelUp.transform, levelUpController, "OnClickUpdateManaReg");
			levelUpController.buttonManaMax = Make.Button("ManaMaxUp", levelUp.transform, levelUpController, "OnClickUpdateMana");
			Make.Button("Accept", levelUp.transform, levelUpController, "OnClickApply");
			menu2.levelUpWindow = build.levelUpWindow = levelUp;

			menu2.loading = Make.Obj("Loading", ui);
			Make.Text("LoadingText", menu2.loading.transform, "Loading...");

			// The quest window from LevelsScene gets its opener on the menu and no close button
			// here; it keeps the Back button LevelsScene gave it.
			menu2.windowQuest = Window(LevelsScene.Quests(ui).gameObject, menu.transform, "Quests", false);

			// Build mode: every child of BuildUI opens while building; the item buttons sit under a ScrollRect.
			Transform buildUI = Make.Obj("BuildUI", ui).transform;
			GameObject buildPanel = Make.Obj("BuildPanel", buildUI);
			buildPanel.AddComponent<EMOpenCloseMotion>();
			Make.Button("Apply", buildPanel.transform, build, "OnClickApply");
			Make.Button("Cancel", buildPanel.transform, build, "OnClickCancel");
			// Deactivated after its buttons are added, like the ScrollView and ActionButtons
			// below, so the build-mode controls start hidden.
			buildPanel.SetActive(false);
			GameObject scroll = Make.Obj("ScrollView", buildUI);
			scroll.AddComponent<ScrollRect>();
			scroll.AddComponent<EMOpenCloseMotion>();
			build.buttons = Make.Obj("Buttons", scroll.transform);
			scroll.SetActive(false);
			build.button = Prefabs.BuildButton;
			build.gridLine = Prefabs.GridLine;
			// Made at the scene root, outside both the canvas and BuildUI, and hidden once its
			// Rotate and Delete buttons exist.
			build.actionBlocksButtons = Make.Obj("ActionButtons");
			Make.Button("Rotate", build.actionBlocksButtons.transform, build, "OnRotateClick");
			Make.Button("Delete", build.actionBlocksButtons.transform, build, "OnDeleteBlock");
			build.actionBlocksButtons.SetActive(false);
			build.mapGenerator = map;
			build.rightBar = rightBar;
			build.buildUI = buildUI.gameObject;
			build.idleUI = menu;
			menu2.buildUI = buildUI.gameObject;

			GameObject shop = Window("Shop", ui, rightBar.transform);
			menu2.shopWindow = shop;
			foreach (Entity.Type type in new[] { Entity.Type.SOLDIER, Entity.Type.ARCHER, Entity.Type.KNIGHT, Entity.Type.ROGUE, Entity.Type.PRIEST }) {
				// Guardians cost 100 gold, except the knight at 200.
				ShopRow(shop.transform, Scenes.Title(type), type, type == Entity.Type.KNIGHT ? 200 : 100);
			}
			foreach (Block.Type type in new[] { Block.Type.block9, Block.Type.block12, Block.Type.block13, Block.Type.stone1, Block.Type.stone2, Block.Type.stone3 }) {
				// The price rests on the enum's order: types below stone1 cost 20 and the rest 40,
				// so block13 costs 20 and stone2 costs 40. Each block row also records its type.
				ShopRow(shop.transform, Scenes.Title(type), Entity.Type.BUILDING, type < Block.Type.stone1 ? 20 : 40).buildingType = type;
			}
			ShopRow(shop.transform, "Cannon", Entity.Type.TRAP, 300).trapType = Trap.TrapType.CANNON;
			ShopRow(shop.transform, "Chest", Entity.Type.TRAP, 200).trapType = Trap.TrapType.CHEST;

			GameObject minions = Window("Minions", ui, rightBar.transform);
			menu2.windowMinions = minions;
			SelectMinionController select = minions.AddComponent<SelectMinionController>();
			select.button_red = Resources.Load<Sprite>("Texture/UI/button_red");
			select.button_yellow = Resources.Load<Sprite>("Texture/UI/button_yellow");
			// Each button passes its integer as the Call argument, so a click reaches an OnClick
			// overload that takes an int.
			select.archer = MinionButton(select, "Archer", 1);
			select.soldier = MinionButton(select, "Soldier", 2);
			select.priest = MinionButton(select, "Priest", 4);
			select.knight = MinionButton(select, "Knight", 5);
			select.rogue = MinionButton(select, "Rogue", 6);
			// Hidden at start and handed to select, which holds it as minionController.
			GameObject panel = Make.Obj("MinionUpdate", minions.transform);
			panel.SetActive(false);
			MinionUpdateController update = panel.AddComponent<MinionUpdateController>();
			update.name_text = Make.Text("MinionName", panel.transform);
			update.picture = Make.Add<Image>("MinionPicture", panel.transform);
			update.attack = Make.Text("Attack", panel.transform);
			update.defence = Make.Text("Defence", panel.transform);
			update.life = Make.Text("Life", panel.transform);
			update.spawn = Make.Text("Spawn", panel.transform);
			update.goldCost = Make.Text("MinionCost", panel.transform);
			update.attackBtn = Make.Button("AttackUp", panel.transform, update, "OnClickAttack").gameObject;
			update.defenceBtn = Make.Button("DefenceUp", panel.transform, update, "OnClickDefence").gameObject;
			update.lifeBtn = Make.Button("LifeUp", panel.transform, update, "OnClickLife").gameObject;
			update.spawnBtn = Make.Button("SpawnUp", panel.transform, update, "OnClickSpawn").gameObject;
			select.minionController = panel;

			// The spell book from SpellsScene gets an opener on the right bar and a close button.
			menu2.windowSpell = Window(SpellsScene.Book(ui).gameObject, rightBar.transform, "Spells", true);

			GameObject kingWindow = Window("KingStats", ui, rightBar.transform);
			menu2.windowKing = kingWindow;
			WindowKingStatsController stats = kingWindow.AddComponent<WindowKingStatsController>();
			stats.life = Make.Text("KingStatLife", kingWindow.transform);
			stats.defence = Make.Text("KingStatDefence", kingWindow.transform);
			stats.attack = Make.Text("KingStatAttack", kingWindow.transform);
			stats.manReg = Make.Text("KingStatManaRegen", kingWindow.transform);

			menu2.windowKingdom = Window("Kingdom", ui, rightBar.transform);

			GameObject maps = Window("Maps", ui, rightBar.transform);
			menu2.windowMaps = maps;
			WindowSelectKingdomMapController select2 = maps.AddComponent<WindowSelectKingdomMapController>();
			select2.mapGenerator = map;
			select2.map = Make.Add<Image>("MapPicture", maps.transform);
			select2.textCostDistance = Make.Text("DistanceCost", maps.transform);
			// Made with no target, so no Call is wired; select2 holds them in fields.
			select2.button1 = Make.Button("World1", maps.transform);
			select2.button2 = Make.Button("World2", maps.transform);
			select2.button3 = Make.Button("World3", maps.transform);
			select2.button4 = Make.Button("World4", maps.transform);
			select2.button5 = Make.Button("World5", maps.transform);
			Make.Button("BuyDistance", maps.transform, select2, "OnClickUpdateDistance");

			// Unlock and Exit get no opener button, only their close button; menu2 keeps both in
			// fields.
			GameObject unlock = Window("Unlock", ui, null);
			menu2.windowUnlock = unlock;
			UnlockedWindowController unlocked = unlock.AddComponent<UnlockedWindowController>();
			unlocked.header = Make.Text("Header", unlock.transform);
			unlocked.body = Make.Text("Body", unlock.transform);
			unlocked.image = Make.Add<Image>("Picture", unlock.transform);

			GameObject exit = Window("Exit", ui, null);
			menu2.windowExit = exit;
			Make.Button("Exit", exit.transform, menu2, "Exit");
		}

		/// <summary>
		/// Names the object key plus "Window" and always adds a close button.
		/// </summary>
		static GameObject Window(string key, Transform parent, Transform opener) {
			return Window(Make.Obj(key + "Window", parent), opener, key, true);
		}

		/// <summary>
		/// Makes window start closed, titled key, with a {key} button under opener that opens it and, if close, a Close{key} button.
		/// </summary>
		static GameObject Window(GameObject window, Transform opener, string key, bool close) {
			// The motion must exist before StartClosed runs, since its Start looks it up with
			// GetComponent.
			EMOpenCloseMotion motion = window.AddComponent<EMOpenCloseMotion>();
			window.AddComponent<StartClosed>();
			Make.Text(key + "Title", window.transform, key);
			if (opener != null) {
				// The false passed here and to Close below becomes the Call argument, so
				// reflection looks for Open and Close overloads taking a bool.
				Make.Button(key, opener, motion, "Open", false);
			}
			if (close) {
				Make.Button("Close" + key, window.transform, motion, "Close", false);
			}
			return window;
		}

		static ShopRowController ShopRow(Transform shop, string name, Entity.Type entity, int gold) {
			ShopRowController row = Make.Add<ShopRowController>("Shop" + name, shop);
			row.entity = entity;
			row.gold = gold;
			// Buildings read "Block", traps "Trap", and every other entity type "Guardian".
			row.description = entity == Entity.Type.BUILDING ? "Block" : entity == Entity.Type.TRAP ? "Trap" : "Guardian";
			row.picture = Make.Add<Image>(name + "Picture", row.transform);
			row.gold_text = Make.Text(name + "Price", row.transform);
			row.description_text = Make.Text(name + "Info", row.transform, row.description);
			row.number_text = Make.Text(name + "Left", row.transform);
			Make.Button("Buy" + name, row.transform, row, "OnClickBuy");
			return row;
		}

		static GameObject MinionButton(SelectMinionController select, string name, int type) {
			Button button = Make.Button(name, select.transform, select, "OnClick", type);
			button.gameObject.AddComponent<Image>();
			return button.gameObject;
		}
	}

	/// <summary>
	/// A window whose open/close motion starts closed in the scene: it closes once the menu's Start has switched it on.
	/// </summary>
	public class StartClosed : MonoBehaviour {
		void Start() {
			// Expects an EMOpenCloseMotion on the same object, which Window adds just before this
			// component.
			GetComponent<EMOpenCloseMotion>().Close(true);
		}
	}
}
