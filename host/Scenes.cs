using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The scene assets: each scene name ScenesManager loads, and the test scenes, built by code; and
	/// the pieces several scenes share.
	/// </summary>
	public static class Scenes {
		public static void Register() {
			Engine.RegisterScene("Splash", SplashScene.Build);
			Engine.RegisterScene("KingdomBuild", HubScene.Build);
			Engine.RegisterScene("Levels", LevelsScene.Build);
			Engine.RegisterScene("Spells", SpellsScene.Build);
			Engine.RegisterScene("Kingdom", BattleScene.Build);
			Engine.RegisterScene("Scenario", ScenarioScene.Build);
			Engine.RegisterScene("Menu", MenuScene.Build);
			Engine.RegisterScene("World1", TestScenes.World1);
			Engine.RegisterScene("ScenarioGame", TestScenes.ScenarioGame);
			Engine.RegisterScene("GUITest", TestScenes.Gui);
			Engine.RegisterScene("CreationMode", TestScenes.CreationMode);
			Engine.RegisterScene("BuildingGenerator", TestScenes.Generator);
		}

		/// <summary>Camera.main; with script, CameraScript and a "Background" child with its filter child(0).</summary>
		internal static Camera MainCamera(float x, float y, float size, bool script) {
			Camera camera = Make.Add<Camera>("Main Camera");
			camera.transform.position = new Vector3(x, y, -15);
			camera.orthographicSize = size;
			if (script) {
				GameObject background = Make.Obj("Background", camera.transform);
				background.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/Background/sky_down");
				GameObject filter = Make.Obj("Filter", background.transform);
				filter.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/UI/filter");
				filter.SetActive(false);
				camera.gameObject.AddComponent<CameraScript>().freeCamera = true;
			}
			return camera;
		}

		internal static void Clouds(string name, float x) {
			Transform clouds = Make.Add<SkyParallaxController>(name).transform;
			for (int i = 0; i < 3; i++) {
				Make.Add<SpriteRenderer>("Cloud" + (i + 1), clouds, x - 30 + 40 * i, 14).sprite = Resources.Load<Sprite>("Texture/Background/cloud");
			}
		}

		/// <summary>
		/// The "Map", laid by GenerateMap in Awake, so its fields are set while it is inactive: the
		/// battle with kingPlayer, else the player's own kingdom.
		/// </summary>
		internal static GenerateMap Map(SpriteRenderer background, GameObject kingEnemy, GameObject kingPlayer = null) {
			GameObject obj = Make.Obj("Map");
			obj.SetActive(false);
			GenerateMap map = obj.AddComponent<GenerateMap>();
			map.background = background;
			map.kingEnemy = kingEnemy;
			map.kingPlayer = kingPlayer;
			map.gameMode = kingPlayer != null;
			map.loadPlayerKingdom = kingPlayer == null;
			obj.SetActive(true);
			return map;
		}

		/// <summary>The player's name, gold, level and experience, for a menu's fields of these names.</summary>
		internal static void Stats(Transform parent, out Text name, out Text gold, out Text level, out Text exp, out Text maxExp, out UIProgressBar expBar) {
			name = Make.Text("Name", parent);
			gold = Make.Text("Gold", parent);
			level = Make.Text("Level", parent);
			exp = Make.Text("Exp", parent);
			maxExp = Make.Text("MaxExp", parent);
			expBar = Make.Add<UIProgressBar>("ExpBar", parent);
		}

		/// <summary>SOLDIER gives "Soldier", block9 "Block9", as the buttons are named.</summary>
		internal static string Title(object value) {
			string s = value.ToString();
			return char.ToUpper(s[0]) + s.Substring(1).ToLower();
		}
	}
}
