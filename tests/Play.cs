using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the player does: through the host's scenes and typed commands, on a database
/// file that the test sets up.
/// </summary>
static class Play {
	const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

	public static string File { get; private set; }

	/// <summary>
	/// A new machine: its own database file (holding `database`, a JSON tree, if given), the user
	/// signed in, the game's statics cleared, the engine emptied.
	/// </summary>
	public static void Fresh(string database = null, string user = "player-1") {
		if (File != null) {
			System.IO.File.Delete(File);
		}
		File = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".json");
		if (database != null) {
			System.IO.File.WriteAllText(File, database);
		}
		Environment.SetEnvironmentVariable("GAME_DATABASE_FILE", File);
		Environment.SetEnvironmentVariable("GAME_USER_ID", user);
		typeof(FirebaseUsersManager).GetField("_instance", Static).SetValue(null, null);
		((List<Entity>)typeof(LoadManager).GetField("entity", Static).GetValue(null)).Clear();
		typeof(QuestController).GetField("scenarioLoaded", Static).SetValue(null, null);
		Game.game = null;
		Commands.Boot();
	}

	/// <summary>Starts the game (Splash) on a fresh machine and lets it reach the hub.</summary>
	public static void Start(string database = null, string user = "player-1") {
		Fresh(database, user);
		Restart();
	}

	/// <summary>
	/// A new game of `user` started once and its saved progress edited; then the local user starts
	/// on that database.
	/// </summary>
	public static void StartWith(Action<JToken> edit, string user = "player-1") {
		Start(null, user);
		JObject db = JObject.Parse(Saved());
		edit(db["game"]["users"][user]);
		Start(db.ToString());
	}

	/// <summary>
	/// Another user's saved game (edited) in the database, the local user started on it, and the
	/// hub's FindGame pressed: the rival is the opponent found.
	/// </summary>
	public static void StartAgainstRival(Action<JToken> edit) {
		StartWith(edit, "rival");
		Do("click FindGame", "wait 0.5");
	}

	/// <summary>Starts the program again on the same machine and database file.</summary>
	public static void Restart() {
		typeof(FirebaseUsersManager).GetField("_instance", Static).SetValue(null, null);
		Game.game = null;
		Commands.Boot();
		Engine.LoadScene("Splash");
		Engine.Run(1);
		Assert.Equal("KingdomBuild", Engine.ActiveScene);
	}

	/// <summary>Runs typed commands; returns what they printed.</summary>
	public static string Do(params string[] lines) {
		return string.Join("\n", lines.Select(Commands.Run));
	}

	/// <summary>The screen line of an object, e.g. Screen("Gold") gives "Gold: 500".</summary>
	public static string Screen(string name) {
		return Commands.Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
	}

	public static string Saved() {
		return System.IO.File.ReadAllText(File);
	}

	/// <summary>A value of the signed-in user's saved game, e.g. Saved("player.gold").</summary>
	public static JToken Saved(string path) {
		return JObject.Parse(Saved()).SelectToken("game.users.player-1." + path);
	}
}
