using UnityEngine;

namespace Host {
	/// <summary>
	/// The scene assets: each scene name ScenesManager loads, and the test scenes, built by code.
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
	}
}
