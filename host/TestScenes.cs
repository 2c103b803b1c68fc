using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The smaller scenes: World1 and ScenarioGame (loaded by ScenesManager), and the test scenes
	/// GUITest, CreationMode and BuildingGenerator.
	/// </summary>
	public static class TestScenes {
		public static void World1() {
			Make.Obj("World1");
		}

		public static void ScenarioGame() {
			Scenes.MainCamera(0, 0, 5, false);
			Make.Obj("ScenarioGame");
		}

		/// <summary>
		/// One world unit is one screen pixel here, so `press 56 680` presses the EN button.
		/// </summary>
		public static void Gui() {
			Scenes.MainCamera(Engine.ScreenWidth / 2f, Engine.ScreenHeight / 2f, Engine.ScreenHeight / 2f, false);
			Make.Add<LocalizationManager>("LocalizationManager");
			GUITest test = Make.Add<GUITest>("GUITest");
			test.EN = Resources.Load<Texture>("Texture/Flags/EN");
			test.ES = Resources.Load<Texture>("Texture/Flags/ES");
			test.FR = Resources.Load<Texture>("Texture/Flags/FR");
		}

		/// <summary>
		/// The player's kingdom in build mode's scene, with the creation-mode palette: a button per
		/// block, trap and minion that asks BuildController to make a new one to drag.
		/// </summary>
		public static void CreationMode() {
			Scenes.MainCamera(97, 8, 10, true);
			SpriteRenderer sky = Make.Add<SpriteRenderer>("Sky");
			PlayerKingdomController king = Prefabs.Unit<PlayerKingdomController>(Make.Obj("King"), "Player");
			GenerateMap map = Scenes.Map(sky, king.gameObject);

			Transform canvas = Make.Obj("Canvas").transform;
			BuildController build = Make.Add<BuildController>("BuildController");
			build.gridLine = Prefabs.GridLine;
			build.button = Prefabs.BuildButton;
			build.mapGenerator = map;
			build.idleUI = Make.Add<EMOpenCloseMotion>("IdleUI", canvas).gameObject;
			Make.Button("Build", build.idleUI.transform, build, "OnClickBuilding");
			build.rightBar = Make.Add<EMOpenCloseMotion>("RightBar", canvas).gameObject;
			build.buildUI = Make.Obj("BuildUI", canvas);
			foreach (string name in new[] { "Apply", "Cancel" }) {
				Button button = Make.Button(name, build.buildUI.transform, build, "OnClick" + name);
				button.gameObject.AddComponent<EMOpenCloseMotion>();
				button.gameObject.SetActive(false);
			}
			build.buttons = Make.Obj("Buttons", Make.Add<ScrollRect>("Items", canvas).transform);
			build.actionBlocksButtons = Make.Obj("Actions", canvas);
			Make.Button("Rotate", build.actionBlocksButtons.transform, build, "OnRotateClick");
			Make.Button("Delete", build.actionBlocksButtons.transform, build, "OnDeleteBlock");
			build.actionBlocksButtons.SetActive(false);

			Transform palette = Make.Obj("Content", Make.Add<ScrollRect>("Palette", canvas).transform).transform;
			foreach (Block.Type type in new[] { Block.Type.block9, Block.Type.block12, Block.Type.block13, Block.Type.stone1, Block.Type.stone2, Block.Type.stone3 }) {
				New(palette, build, type.ToString()).type = type;
			}
			foreach (Trap.TrapType type in new[] { Trap.TrapType.CANNON, Trap.TrapType.CHEST }) {
				CreateBlockButtonCREATIONMODE trap = New(palette, build, type.ToString());
				trap.typeEntity = Entity.Type.TRAP;
				trap.trapType = type;
			}
			foreach (Entity.Type type in new[] { Entity.Type.ARCHER, Entity.Type.SOLDIER, Entity.Type.PRIEST, Entity.Type.KNIGHT, Entity.Type.ROGUE }) {
				New(palette, build, type.ToString()).typeEntity = type;
			}
		}

		/// <summary>
		/// Ground, the generator with its five block shapes, and a Generate button that builds a
		/// random 10 by 6 layout.
		/// </summary>
		public static void Generator() {
			Scenes.MainCamera(2.5f, 4.5f, 7, false);
			BoxCollider2D ground = Make.Add<BoxCollider2D>("Ground", null, 2.5f, -1);
			ground.size = new Vector2(20, 1);
			ground.gameObject.layer = Layers.GROUND;
			BuildingGenerator generator = Make.Add<BuildingGenerator>("BuildingGenerator");
			generator.block1x1 = Piece(1, 1);
			generator.block1x2 = Piece(2, 1);
			generator.block1x3 = Piece(3, 1);
			generator.block2x1 = Piece(1, 2);
			generator.block3x1 = Piece(1, 3);
			Make.Button("Generate", null, generator, "GenerateBuilding", new BuildingMatrix(10, 6));
		}

		static CreateBlockButtonCREATIONMODE New(Transform palette, BuildController build, string name) {
			CreateBlockButtonCREATIONMODE button = Make.Add<CreateBlockButtonCREATIONMODE>("New " + name, palette);
			button.buildController = build;
			Make.Add<Image>("Icon", button.transform);
			button.gameObject.AddComponent<Button>();
			Make.Wire(button.gameObject, button, "OnClick");
			return button;
		}

		/// <summary>
		/// A block of width by height cells, centred on its position, as BuildingGenerator places them.
		/// </summary>
		static GameObject Piece(float width, float height) {
			GameObject block = Engine.CreatePrefab("Block");
			block.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/Blocks/wood");
			block.AddComponent<Rigidbody2D>();
			block.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
			return block;
		}
	}
}
