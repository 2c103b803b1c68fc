/*
 * xUnit tests that play quests and skirmishes through the Play harness: a start call seeds the
 * user record, Play.Do sends text commands (scene, click, press, move, release, wait), and the
 * tests read screen lines, saved JSON paths and live scene objects. Show splits the whole screen
 * dump into "Name: value" lines with the scene in brackets first, Bar reads the number at the end
 * of one line, and Units filters scene objects that carry an EntityController. Input scripts are
 * plain string arrays, so the view drag and the stroke on the king can be chained with Concat and
 * Append into a single Do call. Every test opens with its own Play start call that sets the user
 * data it depends on.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Quests and the battle: HUD, spawns, spells, the AI, the game over and its rewards, the tutorial
/// and dialog, the old main menu and the scenario choice before a skirmish.
/// </summary>
public class BattleTests {

	/// <summary>Quest 1 won with two stars, so quest 2 is the one to play.</summary>
	static void Stage1Won(JToken user) {
		// Replaces any earlier results with this one entry; Json.NET accepts the single-quoted
		// JSON.
		user["results"] = JArray.Parse("[{'world':1,'stage':1,'stars':2,'completed':true}]");
	}

	static string[] Show() {
		return Play.Do("show").Split('\n');
	}

	static float Bar(string name) {
		// Takes the last space-separated token, so "ExpBar: [#####...............] 0.25" gives
		// 0.25; the invariant culture keeps the decimal point working under any machine locale.
		return float.Parse(Play.Screen(name).Split(' ').Last(), CultureInfo.InvariantCulture);
	}

	static GameObject[] Units(Func<EntityController, bool> which) {
		// Objects without an EntityController are dropped before the predicate runs, so the
		// predicate never sees a null controller.
		return Engine.SceneObjects.Where(g => g.GetComponent<EntityController>() != null && which(g.GetComponent<EntityController>())).ToArray();
	}

	/// <summary>Drags the view over to the enemy king (x 137), then draws a stroke down onto him.</summary>
	static readonly string[] ToEnemyKing = { "press 100 5", "move 70 5", "release" };
	/// <summary>
	/// Presses above the king at x 137.5 and moves down in two steps to y 4 before releasing; it
	/// only lands on him once ToEnemyKing has moved the view.
	/// </summary>
	static readonly string[] StrokeOnKing = { "press 137.5 12", "move 137.5 8", "move 137.5 4", "release" };

	[Fact]
	public void QuestsListInOrderWithStarsAndFightStartsTheBattle() {
		Play.StartWith(Stage1Won);
		Play.Do("scene Levels");
		string[] screen = Show();
		// Quests come in order, and only quest 1 carries a Completed line and its two stars from
		// Stage1Won.
		Assert.Equal(new[] { "Title: The first battle", "Title: The border fort", "Title: The stone keep" }, screen.Where(l => l.StartsWith("Title")));
		Assert.Equal(new[] { "Completed: Completed", "Star 1: *", "Star 2: *" }, screen.Where(l => l.StartsWith("Completed") || l.StartsWith("Star")));
		// Quest 3 stays locked while quest 2 is unwon, and Play.Do returns that message instead of
		// clicking.
		Assert.Equal("Fight is not interactable", Play.Do("click Fight 3"));
		Play.Do("click Fight 2");
		Assert.Equal("[Kingdom]", Show()[0]);
		Assert.Equal("EnemyName: King", Play.Screen("EnemyName"));
		Assert.Equal("Time: 5:00", Play.Screen("Time"));
	}

	[Fact]
	public void BattleIsFoughtWonPaidSavedAndLeadsBackToTheHub() {
		Play.StartWith(u => {
			Stage1Won(u);
			// A soldier that beats any unit and a rock that kills a king.
			u["player"]["updates"] = JArray.Parse("[{'type':2,'attack':100,'life':100,'defense':50}]");
			u["player"]["spellUpdates"] = JArray.Parse("[{'type':0,'values':[{'key':'idStatDamage','value':100}]}]");
		});
		Play.Do("scene Levels", "click Fight 2", "wait 2");
		// Two seconds have left 4:58 of the 5:00 clock, with 10 mana and the own king at 200 life.
		Assert.Equal(new[] { "Time: 4:58", "Mana: 10", "Life: 200" }, new[] { Play.Screen("Time"), Play.Screen("Mana"), Play.Screen("Life") });
		Play.Do("click SpawnSoldier");
		// The soldier takes all 10 mana.
		Assert.Equal(new[] { "Mana: 0", "SoldierTimer: 1" }, new[] { Play.Screen("Mana"), Play.Screen("SoldierTimer") });
		Play.Do("wait 18");
		// The 18 seconds give the upgraded soldier time to earn a bounty, so gold is no longer 0.
		Assert.NotEqual("Gold: 0", Play.Screen("Gold"));
		// Drag the view, pick the rock, draw it onto the king and wait a second; the rock's damage
		// is raised to 100 above.
		Play.Do(ToEnemyKing.Concat(new[] { "click SpellRock" }).Concat(StrokeOnKing).Append("wait 1").ToArray());
		string[] screen = Show();
		Assert.Contains("Result: Victory!", screen);
		Assert.Contains("ExpWon: 200", screen);
		Assert.Equal(3, screen.Count(l => l.StartsWith("Star")));
		Assert.StartsWith("TimeLeft: 4:", Play.Screen("TimeLeft"));
		// Substring(9) skips "GoldWon: " and leaves the number.
		int gold = int.Parse(Play.Screen("GoldWon").Substring(9));
		Assert.True(gold > 100, "reward and bounty");
		// Saved gold is the start's 500 plus the whole shown reward.
		Assert.Equal(500 + gold, (int)Play.Saved("player.gold"));
		// The JSONPath filter picks the stage 2 entry of results.
		Assert.Equal(3, (int)Play.Saved("results[?(@.stage == 2)].stars"));
		Assert.True((bool)Play.Saved("results[?(@.stage == 2)].completed"));
		Play.Do("click Continue");
		Assert.Equal("[KingdomBuild]", Show()[0]);
		Assert.Equal("Gold: " + (500 + gold), Play.Screen("Gold"));
		Assert.Equal("Level: 3", Play.Screen("Level"));
	}

	[Fact]
	public void EnemyCannonFiresAtAnApproachingUnit() {
		Play.StartWith(Stage1Won);
		Play.Do("scene Levels", "click Fight 2", "wait 2", "click SpawnSoldier");
		// Polls in half-second steps, at most 30 times (15 s), until a cannon shot exists, so the
		// exact moment of the approach does not matter.
		for (int i = 0; i < 30 && !Engine.SceneObjects.Any(g => g.GetComponent<ProjectileCannon>() != null); i++) {
			Play.Do("wait 0.5");
		}
		Assert.Contains(Engine.SceneObjects, g => g.GetComponent<ProjectileCannon>() != null);
	}

	[Fact]
	public void PauseFreezesTheBattleResumeGoesOnQuitLeavesUnpaid() {
		Play.StartWith(Stage1Won);
		Play.Do("scene Levels", "click Fight 2", "wait 1", "click Pause");
		string time = Play.Screen("Time");
		Assert.Contains("Title: Paused", Show());
		Play.Do("wait 2");
		// The clock is frozen: two waited seconds leave Time unchanged.
		Assert.Equal(time, Play.Screen("Time"));
		Play.Do("click Resume", "wait 2");
		Assert.DoesNotContain("Title: Paused", Show());
		Assert.NotEqual(time, Play.Screen("Time"));
		Play.Do("click Pause", "click Quit");
		Assert.Equal("[KingdomBuild]", Show()[0]);
		// Quitting from the pause returns to the hub still holding the start's 500 gold, so
		// nothing was paid.
		Assert.Equal("Gold: 500", Play.Screen("Gold"));
	}

	[Fact]
	public void DrawnStrokesCastRockShieldAndFireballPayingMana() {
		Play.StartWith(u => {
			Stage1Won(u);
			// Unlocks spells 0, 1 and 2, so the rock, shield and fireball can all be cast.
			u["player"]["spells"] = JArray.Parse("[0,1,2]");
		});
		// The spell button pressed while the pointer still drags the view: that release draws nothing.
		Play.Do(new[] { "scene Levels", "click Fight 2", "wait 5" }.Concat(ToEnemyKing.SkipLast(1)).Append("click SpellRock").ToArray());
		// Picking the rock has already charged its mana, before any stroke is drawn.
		Assert.Equal("Mana: 5", Play.Screen("Mana"));
		// The release that ends the view drag must not throw, even with a spell pending.
		Assert.DoesNotContain("Exception", Play.Do("release"));
		Play.Do(StrokeOnKing.Append("wait 1").ToArray());
		Assert.True(Bar("EnemyHealthBar") < 1, "the rock hits the king");
		Play.Do("wait 4");
		float mana = Bar("ManaBar");
		Play.Do("click SpellShield", "press 130 2", "release");
		// The shield costs a quarter of the mana bar; the range leaves room for float rounding.
		Assert.InRange(mana - Bar("ManaBar"), 0.24f, 0.25f);
		// Exactly one shield stands where the press landed, at x 130.
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<ShieldKingController>() != null && Math.Abs(g.transform.position.x - 130) < 0.1f);
		// The older route: SpellCastingController pays 15 of PlayerStatusController's mana.
		mana = Bar("StatusManaBar");
		Play.Do("click CastFireball", "press 131 6", "move 133.5 0", "release", "wait 0.1");
		Assert.InRange(mana - Bar("StatusManaBar"), 0.13f, 0.15f);
		Play.Do("wait 1");
		// The blast reaches both guardians of the enemy's kingdom, once: at most the fireball's 40 each.
		GameObject[] hit = Units(e => e.isGuarding && e.Entity.life < e.Entity.maxLife && (e.Entity.type == Entity.Type.SOLDIER || e.Entity.type == Entity.Type.ARCHER));
		Assert.Equal(2, hit.Length);
		Assert.All(hit, g => Assert.True(g.GetComponent<EntityController>().Entity.maxLife - g.GetComponent<EntityController>().Entity.life <= 40));
	}

	[Fact]
	public void FoundBattleOpensWithABubbleAndARockFromTheRightHurtsTheEnemyKing() {
		// A rival who never summons; FindGame until the local player stands on the right.
		Play.StartAgainstRival(u => u["player"]["mana_regeneration_base"] = 0);
		// Up to 30 searches: each closes the opponent detail and searches again until the skirmish
		// puts the local player on the right.
		for (int i = 0; i < 30 && !Game.game.skirmish.playerOnRight; i++) {
			Play.Do("click CloseDetail", "click FindGame", "wait 0.1");
		}
		Assert.DoesNotContain("Exception", Play.Do("click Fight", "wait 0.5"));
		// A speech bubble's Text line is on screen once the battle opens.
		Assert.NotNull(Play.Screen("Text"));
		// The view dragged over to the enemy king (x 94), a rock drawn down onto him.
		Play.Do("wait 5", "press 100 5", "move 143 5", "release", "click SpellRock", "press 95 12", "move 95 8", "move 95 4", "release", "wait 1");
		// The own king is unhurt at 200 life, since this rival never summons.
		Assert.Equal("Life: 200", Play.Screen("Life"));
		Assert.True(Bar("EnemyHealthBar") < 1, "the rock hits the enemy king");
	}

	[Fact]
	public void AiWithNothingChargedSummonsEveryMinionTypeUpToTheLast() {
		// A rival with soldiers and archers (last), no spells and mana to summon every few frames.
		Play.StartAgainstRival(u => {
			u["minionsUnlocked"] = JArray.Parse("[2,1]");
			u["player"]["spells"] = new JArray();
			u["player"]["mana_regeneration_base"] = 100;
		});
		Play.Do("click Fight", "wait 2");
		// Units that neither guard nor count as buildings are the ones summoned in the battle.
		Entity.Type[] summoned = Units(e => !e.isGuarding && !e.IsBuilding()).Select(g => g.GetComponent<EntityController>().Entity.type).ToArray();
		Assert.Contains(Entity.Type.SOLDIER, summoned);
		Assert.Contains(Entity.Type.ARCHER, summoned);
		// The Inspector's kill flag on a unit with a bounty: it dies once and drops one coin.
		Engine.Invoke(() => Units(e => !e.isGuarding && !e.IsBuilding())[0].GetComponent<EntityController>().kill = true);
		Play.Do("wait 0.5");
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<GoldController>() != null);
	}

	[Fact]
	public void GameOverShowsTheTimeLeftFlooredAndNeverBelowZero() {
		// A rival without mana regeneration never summons: the battle runs to the timeout.
		Play.StartAgainstRival(u => u["player"]["mana_regeneration_base"] = 0);
		// 301 seconds outlast the 5:00 clock by one second.
		Play.Do("click Fight", "wait 301");
		Assert.Equal("Result: Defeat", Play.Screen("Result"));
		// Time left past the timeout shows 0:00, not a negative value.
		Assert.Equal("TimeLeft: 0:00", Play.Screen("TimeLeft"));
		// No input ends a battle with 59.6 s left: the panel is given that time directly.
		GameOver2Controller over = Engine.SceneObjects.Single(g => g.name == "GameOver").GetComponent<GameOver2Controller>();
		Engine.Invoke(() => over.SetResult(false, 59.6f, 0));
		// 59.6 seconds show as 0:59: the seconds are floored, not rounded up to 1:00.
		Assert.Equal("TimeLeft: 0:59", Play.Screen("TimeLeft"));
	}

	[Fact]
	public void LostQuestPaysOnlyTheCollectedGoldAndCompletesNothing() {
		Play.StartWith(u => {
			Stage1Won(u);
			// A king of 20 life who cannot hurt anyone.
			u["player"]["kingUpdate"]["life"] = -9;
			u["player"]["kingUpdate"]["attack"] = -5;
		});
		Play.Do("scene Levels", "click Fight 2");
		// Waits a second at a time, at most 60 times, until a Result line appears.
		for (int i = 0; i < 60 && Play.Screen("Result") == null; i++) {
			Play.Do("wait 1");
		}
		string[] screen = Show();
		Assert.Contains("Result: Defeat", screen);
		Assert.Contains("ExpWon: 0", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("Star"));
		int gold = int.Parse(Play.Screen("GoldWon").Substring(9));
		// A defeat still pays the gold collected: saved gold is 500 plus GoldWon.
		Assert.Equal(500 + gold, (int)Play.Saved("player.gold"));
		Assert.Equal(0, (int)Play.Saved("player.exp"));
		// No exp is saved and no stage 2 entry is added to results.
		Assert.Null(Play.Saved("results[?(@.stage == 2)]"));
	}

	[Fact]
	public void FirstQuestRunsTheTutorialWithASpeechBubble() {
		Play.Start();
		Play.Do("scene Levels", "click Fight");
		string[] screen = Show();
		Assert.Equal("Text: Destroy the enemy king to win the battle.", screen.First(l => l.StartsWith("Text")));
		// Two Text lines at first; after 26 seconds only the spawn hint is left.
		Assert.Equal(2, screen.Count(l => l.StartsWith("Text")));
		Play.Do("wait 26");
		screen = Show();
		Assert.Equal(new[] { "Text: Tap a unit to send it to battle. It costs mana." }, screen.Where(l => l.StartsWith("Text")));
		Play.Do("wait 5");
		// The hint stays until a unit is spawned, even 5 seconds later.
		Assert.Equal("Text: Tap a unit to send it to battle. It costs mana.", Play.Screen("Text"));
		Play.Do("click SpawnSoldier");
		Assert.Equal("Text: Well done! Your units fight on their own.", Play.Screen("Text"));
		Play.Do("wait 12.5");
		Assert.Equal("Text: Now tap a spell.", Play.Screen("Text"));
		Play.Do("click SpellRock");
		// Picking the rock hides the bubble until a stroke is drawn.
		Assert.Null(Play.Screen("Text"));
		Play.Do("press 100 8", "move 102 5", "move 104 2", "release");
		Assert.Equal("Text: Well done! Now win the battle.", Play.Screen("Text"));
	}

	[Fact]
	public void OldMenuShowsTheWorldRunsItsTutorialOnceAndSendsUnits() {
		// World 2 gives the night sky and two objects named Big2.
		Play.StartWith(u => u["current_world"] = 2);
		Play.Do("scene Menu");
		Assert.Equal(new[] { "Name: Player", "Gold: 500", "Text: Welcome to your kingdom!" }, new[] { Play.Screen("Name"), Play.Screen("Gold"), Play.Screen("Text") });
		Assert.Equal("sky_night", Engine.SceneObjects.Single(g => g.name == "Sky").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(2, Engine.SceneObjects.Count(g => g.name.StartsWith("Big2")));
		// Quests stays disabled while the tutorial runs.
		Assert.Equal("Quests is not interactable", Play.Do("click Quests"));
		Play.Do("wait 5.1");
		// 5.1 seconds in, the tutorial has sent exactly one unit.
		Assert.Single(Units(e => true));
		Play.Do("wait 19");
		// After 24.1 seconds in all the bubble is gone, and the tutorial is saved as seen.
		Assert.Null(Play.Screen("Text"));
		Assert.True((bool)Play.Saved("player.isTutorial"));
		Play.Do("click Quests");
		Assert.Equal("Title: Quests", Play.Screen("Title"));
		Play.Do("click CloseQuest");
		Assert.Null(Play.Screen("Title"));
		Play.Restart();
		Play.Do("scene Menu");
		// After a restart the menu shows no welcome text, so the tutorial runs only once.
		Assert.Null(Play.Screen("Text"));
	}

	[Fact]
	public void ScenarioChoiceBecomesTheBattlesButtons() {
		Play.StartAgainstRival(u => { });
		Play.Do("scene Scenario");
		// All three minion slots start selected.
		Assert.Equal(3, Show().Count(l => l == "SelectMinion: [x]"));
		Assert.DoesNotContain("Exception", Play.Do("click SelectMinion 2", "click Next", "click Previous", "click Next", "click SelectSpell 2", "click Start", "wait 4"));
		Assert.Equal("[Kingdom]", Show()[0]);
		Assert.NotNull(Play.Screen("Text"));
		// Chosen units and spells have active buttons, so clicking them prints nothing.
		Assert.Equal("", Play.Do("click SpawnSoldier", "click SpawnKnight", "click SpellRock", "click SpellShield").Trim());
		// Buttons for the archer and fireball, which were not chosen, are absent.
		Assert.Equal("no active button SpawnArcher\nno active button SpellFireball", Play.Do("click SpawnArcher", "click SpellFireball"));
	}
}
