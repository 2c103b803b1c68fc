/*
 * Checks the parts that sit around the kingdom: the BuildingGenerator scene and its scoring,
 * localization, the audio manager across scenes, the JSON converters and ScenesManager's scene
 * switches. Play boots the machine and runs typed commands. Engine.Invoke calls members on the
 * engine's side where no input reaches them, and Engine.Frame advances a frame so each change
 * becomes visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenviLia.Json;
using UnityEngine;
using Xunit;

public class ToolTests {
	static BuildingGenerator Generator() {
		return GameObject.Find("BuildingGenerator").GetComponent<BuildingGenerator>();
	}

	[Fact]
	public void GeneratorBuildsTenBySixLayoutAndIsReadyAfterFiveSeconds() {
		Play.Fresh();
		Play.Do("scene BuildingGenerator", "click Generate");
		BuildingGenerator generator = Generator();
		// The children's collider areas add up to between 36 and 39 square units for the generated
		// layout.
		float cells = generator.transform.Cast<Transform>().Select(t => t.GetComponent<BoxCollider2D>().size).Sum(s => s.x * s.y);
		Assert.InRange(cells, 36, 39);
		// Readiness turns true between 4.8 and 5.2 seconds after Generate.
		Play.Do("wait 4.8");
		Assert.False(generator.IsReady());
		Play.Do("wait 0.4");
		Assert.True(generator.IsReady());
	}

	[Fact]
	public void GeneratorScoresTheBuiltBinaryLayoutNotTheEmptiedMatrix() {
		Play.Fresh();
		Play.Do("scene BuildingGenerator");
		BuildingGenerator generator = Generator();
		// Rows 1-9 full, row 0 empty: the blocks fall one row, and one line is sparse.
		bool[] layout = Enumerable.Range(0, 60).Select(i => i >= 6).ToArray();
		// Every row mirrors itself, the empty one too; so in a matrix that always draws rows 0-5 full.
		Assert.Equal(10, new BuildingMatrixBinary(layout, 10, 6).GetSymetry());
		// The float matrix, with its first 36 values set to 1, scores the same 10.
		Assert.Equal(10, new BuildingMatrix(Enumerable.Range(0, 60).Select(i => i < 36 ? 1f : 0).ToArray(), 10, 6).GetSymetry());
		// No input builds from a BuildingMatrixBinary, and GetResult is shown nowhere.
		Engine.Invoke(() => generator.GenerateBuilding(new BuildingMatrixBinary(layout, 10, 6)));
		// The blocks' motion as the generator sums it each frame: their squared speeds.
		float motion = 0, score = 0;
		// 260 waits of 0.02 s cover 5.2 s, past the 5 s after which the generator is ready.
		for (int i = 0; i < 260; i++) {
			Play.Do("wait 0.02");
			motion += generator.transform.Cast<Transform>().Sum(t => t.GetComponent<Rigidbody2D>().velocity.sqrMagnitude);
		}
		Engine.Invoke(() => score = generator.GetResult());
		Assert.True(motion > 0);
		// GetResult comes out as twice the squared speeds summed here, within half a percent.
		Assert.InRange(score / motion, 1.99f, 2.01f);
	}

	[Fact]
	public void TextsComeFromTheSystemLanguageAndGuiButtonsSwitchIt() {
		// The machine's language: Spanish for es, English for anything else.
		CultureInfo machine = CultureInfo.CurrentUICulture;
		try {
			foreach ((string culture, string archer) in new[] { ("en-US", "Archer"), ("fr-FR", "Archer"), ("es-ES", "Arquero") }) {
				// Each culture is set before Start, so the fresh game reads it.
				CultureInfo.CurrentUICulture = new CultureInfo(culture);
				Play.Start();
				Play.Do("click OpenRightBar", "click Minions", "click Archer");
				Assert.Equal("MinionName: " + archer, Play.Screen("MinionName"));
			}
		} finally {
			// Restoring the culture in finally keeps later tests on the machine's language, even
			// when an assertion fails.
			CultureInfo.CurrentUICulture = machine;
		}
		Play.Do("scene GUITest");
		Assert.Equal("label: Hola", Play.Screen("label"));
		// Each press hits one GUI button, and the label changes after a frame.
		Play.Do("press 56 680", "wait 0.02");
		Assert.Equal("label: Hello", Play.Screen("label"));
		Play.Do("press 56 536", "wait 0.02");
		Assert.Equal("label: Bonjour", Play.Screen("label"));
		Play.Do("press 56 608", "wait 0.02");
		Assert.Equal("label: Hola", Play.Screen("label"));
	}

	[Fact]
	public void AudioKeepsOneMusicSourceAndEffectsFollowTheSoundSetting() {
		// A rival whose hard-hitting soldiers soon end the battle.
		Play.StartAgainstRival(u => {
			// The rival has unlocked kind 2 and holds an update of type 2 with attack 100.
			u["minionsUnlocked"] = JArray.Parse("[2]");
			u["player"]["updates"] = JArray.Parse("[{'type':2,'attack':100}]");
		});
		// The same AudioSource is kept through every scene; only its clip changes: Main, then
		// Game, then Gameover.
		AudioSource music = AudioManager.Instance.source;
		Assert.Equal("Main", music.clip.name);
		Play.Do("click CloseDetail");
		GameObject button = GameObject.Find("Build");
		// No input plays the button sound or changes the setting.
		Engine.Invoke(() => {
			AudioManager.Instance.PlayButtonSound(button);
			Game.game.soundValue = 0.5f;
		});
		Play.Do("wait 0.1");
		Assert.Equal(0.5f, button.GetComponent<AudioSource>().volume);
		Assert.Equal(0.5f, music.volume);
		// The scenario's Start fades the music out; the battle plays its own at the setting.
		Play.Do("scene Scenario", "click Next", "click Start", "wait 1.5");
		// 1.5 s into the fade, the volume has fallen from 0.5 to between 0.2 and 0.3.
		Assert.InRange(music.volume, 0.2f, 0.3f);
		Play.Do("wait 2.5");
		Assert.Equal("Game", music.clip.name);
		Assert.Equal(0.5f, music.volume);
		// Waits at most 60 seconds for a Result line to appear.
		for (int i = 0; i < 60 && Play.Screen("Result") == null; i++) {
			Play.Do("wait 1");
		}
		Assert.Equal("Gameover", music.clip.name);
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<AudioManager>() != null);
	}

	[Fact]
	public void DictionaryConverterWritesKeyValuePairsAndReadsThemBack() {
		DictionaryConverter converter = new DictionaryConverter();
		string json = JsonConvert.SerializeObject(new Dictionary<int, string> { { 1, "a" }, { 2, "b" } }, converter);
		Assert.Equal("[{\"Key\":1,\"Value\":\"a\"},{\"Key\":2,\"Value\":\"b\"}]", json);
		// With a duplicate key, the first pair is kept and the later one is ignored.
		Dictionary<int, string> read = JsonConvert.DeserializeObject<Dictionary<int, string>>("[{\"Key\":1,\"Value\":\"a\"},{\"Key\":1,\"Value\":\"c\"}]", converter);
		Assert.Equal(new Dictionary<int, string> { { 1, "a" } }, read);
		Assert.Null(JsonConvert.DeserializeObject<Dictionary<int, string>>("null", converter));
		// Reading into an IDictionary target also yields a Dictionary with the same pairs.
		Assert.Equal(new Dictionary<int, string> { { 2, "b" } }, JsonConvert.DeserializeObject<IDictionary<int, string>>("[{\"Key\":2,\"Value\":\"b\"}]", converter));
	}

	[Fact]
	public void ColorConverterWritesRawChannelsAndReadsByDefault() {
		ColorConverter converter = new ColorConverter();
		string json = JsonConvert.SerializeObject(new Color(2, 0.5f, 0, 1), converter);
		// Channels outside the 0 to 1 range are written unchanged, as r=2 shows.
		Assert.Equal("{\"r\":2.0,\"g\":0.5,\"b\":0.0,\"a\":1.0}", json);
		Assert.Equal(new Color(2, 0.5f, 0, 1), JsonConvert.DeserializeObject<Color>(json, converter));
	}

	[Fact]
	public void BoundsConverterWritesCenterAndExtentsAndReadsByDefault() {
		Bounds bounds = new Bounds(new Vector3(1, 2, 3), new Vector3(4, 6, 8));
		string json = JsonConvert.SerializeObject(bounds, new BoundsConverter());
		// The extents are half the size: (4,6,8) gives (2,3,4).
		Assert.Equal("{\"center\":{\"x\":1.0,\"y\":2.0,\"z\":3.0},\"extents\":{\"x\":2.0,\"y\":3.0,\"z\":4.0}}", json);
		Assert.Equal(bounds, JsonConvert.DeserializeObject<Bounds>(json, new BoundsConverter()));
	}

	[Fact]
	public void ScenesManagerLoadsEachSceneAndHoldsWorld1UntilReady() {
		Play.Start();
		(Action, string)[] scenes = { (ScenesManager.GoToQuests, "Levels"), (ScenesManager.GoToSpells, "Spells"), (ScenesManager.GoToMenu, "Menu"), (ScenesManager.GoToScenario, "Scenario"), (ScenesManager.GoToGame, "ScenarioGame"), (ScenesManager.GoToGame2, "Kingdom"), (ScenesManager.GoToSplash, "Splash"), (ScenesManager.GoToBuild, "KingdomBuild") };
		// The game calls these from handlers; here each is called directly.
		foreach ((Action go, string name) in scenes) {
			Engine.Invoke(go);
			Engine.Frame();
			Assert.Equal(name, Engine.ActiveScene);
		}
		// LoadGame alone leaves World1 absent even after 0.1 s; only IsReadyGame followed by a
		// frame brings it in, while the active scene stays KingdomBuild.
		Engine.Invoke(ScenesManager.LoadGame);
		Play.Do("wait 0.1");
		Assert.Null(GameObject.Find("World1"));
		Engine.Invoke(ScenesManager.IsReadyGame);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("World1"));
		Assert.Equal("KingdomBuild", Engine.ActiveScene);
	}
}
