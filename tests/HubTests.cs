/*
 * xUnit tests for the hub scene (KingdomBuild), driven through the Play harness: each test seeds a
 * user record, or a whole database as JSON, clicks through the hub's windows and checks screen
 * lines, saved JSON paths and engine flags. Purchases and upgrades are checked on screen and in
 * the save together, so a cost has to show up in both places. Several tests start twice in one
 * method, either to compare two setups or to check that state survives Play.Restart.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The hub (KingdomBuild): start and progress, unit definitions, the menu, opponents, world, shop,
/// upgrades, spell book, level-up and king stats.
/// </summary>
public class HubTests {

	[Fact]
	public void StartSavesANewGameAndTheNextStartLoadsIt() {
		Play.Start();
		Assert.Equal("player-1", (string)Play.Saved("userIdGooglePlay"));
		// The same 500 gold is read once through the flat saved path and once through the raw tree
		// under game.players.
		Assert.Equal(500, (int)JObject.Parse(Play.Saved()).SelectToken("game.players.player-1.gold"));
		Play.Do("click OpenRightBar", "click Shop", "click BuyArcher");
		Play.Restart();
		// The restart reloads the save: buying the archer took 100 of the 500 gold.
		Assert.Equal("Gold: 400", Play.Screen("Gold"));
		Play.Do("click OpenRightBar", "click Shop");
		Assert.Equal("ArcherLeft: x1", Play.Screen("ArcherLeft"));
	}

	[Fact]
	public void MinionsReadFromTheDatabaseReachTheUnitsTheGameHandsOut() {
		Play.Start();
		Play.Do("click OpenRightBar", "click Minions", "click Archer");
		Assert.Equal("Attack: 6", Play.Screen("Attack"));
		// Builds a database of the five minion files copied to the output's Resources/Minions
		// folder, so only the archer's edits below differ from the defaults.
		JObject minions = new JObject(new[] { "soldier", "archer", "knight", "rogue", "priest" }.Select(n =>
			new JProperty(n, JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Minions", n + ".json"))))));
		minions["archer"]["weapon"]["dmg"] = 11;
		minions["archer"]["life"] = minions["archer"]["maxLife"] = 90;
		// Starting from this JSON replaces the stock definitions, so the archer then shows the
		// edited 11 attack and 90 life instead of 6.
		Play.Start(new JObject(new JProperty("minions", minions)).ToString());
		Play.Do("click OpenRightBar", "click Minions", "click Archer");
		Assert.Equal("Attack: 11", Play.Screen("Attack"));
		Assert.Equal("Life: 90", Play.Screen("Life"));
	}

	[Fact]
	public void HubMenuShowsProgressAndOpensItsWindows() {
		Play.StartWith(g => { g["player"]["level"] = 2; g["player"]["gold"] = 700; g["player"]["exp"] = 25; });
		string screen = Play.Do("show");
		Assert.Contains("Name: Player\nGold: 700\nLevel: 2\nExp: 25\nMaxExp: 100", screen);
		// 25 of MaxExp 100 fills a quarter of the 20-cell bar: five # marks and 0.25.
		Assert.Contains("ExpBar: [#####...............] 0.25", screen);
		Assert.Equal("KingLife: 200", Play.Screen("KingLife"));
		Play.Do("click OpenRightBar");
		Assert.NotNull(Play.Screen("RightBarTitle"));
		Play.Do("click OpenRightBar");
		// A second OpenRightBar click closes the side bar again.
		Assert.Null(Play.Screen("RightBarTitle"));
		Play.Do("key Escape");
		Assert.NotNull(Play.Screen("ExitTitle"));
		Play.Do("click Exit");
		// Escape opens the exit dialog, and Exit sets the engine's quit flag.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void FindGameShowsTheOpponentAndFightGoesToBattle() {
		// Alone in the database: the search ends and the menu opens again.
		Play.Start();
		Assert.DoesNotContain("Exception", Play.Do("click FindGame", "wait 0.1"));
		Assert.Null(Play.Screen("LoadingText"));
		// After the failed search the FindGame button is active again.
		Assert.DoesNotContain("no active button", Play.Do("click FindGame"));
		Play.StartAgainstRival(u => { u["player"]["level"] = 3; u["player"]["name"] = "Rival"; });
		Assert.Equal("DetailLevel: 3", Play.Screen("DetailLevel"));
		Assert.Equal("DetailName: Rival", Play.Screen("DetailName"));
		Assert.Equal("DetailGold: 150", Play.Screen("DetailGold"));
		// The local user is left out: every pick is the rival.
		for (int i = 0; i < 8; i++) {
			Play.Do("click CloseDetail", "click FindGame", "wait 0.1");
			Assert.Equal("DetailName: Rival", Play.Screen("DetailName"));
		}
		Play.Do("click Fight", "wait 0.1");
		// Fight loads the Kingdom scene within 0.1 seconds.
		Assert.Equal("Kingdom", Engine.ActiveScene);
	}

	[Fact]
	public void WorldIsChosenAndDistanceBoughtUpToMax() {
		Play.StartWith(g => g["player"]["gold"] = 8000);
		Play.Do("click OpenRightBar", "click Maps", "click World3");
		Assert.Equal(3, (int)Play.Saved("player.kingdom.world"));
		Assert.Equal("DistanceCost: 500", Play.Screen("DistanceCost"));
		// Six purchases against a limit of five: the sixth is refused, the saved distance stays 5
		// and the cost reads Max, while gold falls from 8000 to 500, or 7500 for the five steps
		// bought.
		Play.Do("click BuyDistance", "click BuyDistance", "click BuyDistance", "click BuyDistance", "click BuyDistance", "click BuyDistance");
		Assert.Equal("DistanceCost: Max", Play.Screen("DistanceCost"));
		Assert.Equal("Gold: 500", Play.Screen("Gold"));
		Assert.Equal(5, (int)Play.Saved("player.kingdom.distance"));
	}

	[Fact]
	public void ShopSellsAGuardianABlockAndATrap() {
		Play.Start();
		Play.Do("click OpenRightBar", "click Shop", "click BuyArcher", "click BuyBlock12", "click BuyCannon");
		Assert.Equal("ArcherLeft: x1", Play.Screen("ArcherLeft"));
		Assert.Equal("Block12Left: x4", Play.Screen("Block12Left"));
		Assert.Equal("CannonLeft: x0", Play.Screen("CannonLeft"));
		Assert.Equal("Gold: 80", Play.Screen("Gold"));
		// The saved gold matches the 80 shown, and the kingdom now holds three traps.
		Assert.Equal(80, (int)Play.Saved("player.gold"));
		Assert.Equal(3, Play.Saved("player.kingdom.traps").Count());
	}

	[Fact]
	public void ShopBuysNothingPastGoldOrTheConstructionLimit() {
		Play.Start();
		Play.Do("click OpenRightBar", "click Shop", "click BuySoldier", "click BuySoldier");
		Assert.Equal("SoldierLeft: x0", Play.Screen("SoldierLeft"));
		// Only one soldier is bought, for 100 of the 500 gold; the second click is refused.
		Assert.Equal("Gold: 400", Play.Screen("Gold"));
		Play.Do("click BuyKnight", "click BuyKnight", "click BuyKnight");
		Assert.Equal("KnightLeft: x1", Play.Screen("KnightLeft"));
		// Only one knight is bought, for the remaining 400 gold; the next clicks change nothing.
		Assert.Equal("Gold: 0", Play.Screen("Gold"));
		// Soldier guardians are counted in the save by the SOLDIER enum value.
		Assert.Equal(3, Play.Saved("player.kingdom.guardians").Count(t => (int)t["minion"] == (int)Entity.Type.SOLDIER));
	}

	[Fact]
	public void MinionUpgradeRaisesAStatForGold() {
		Play.StartWith(g => { g["player"]["level"] = 3; g["player"]["gold"] = 1000; });
		// At level 3 the Rogue's button is not active.
		Assert.Contains("no active button Rogue", Play.Do("click OpenRightBar", "click Minions", "click Rogue"));
		Play.Do("click Archer");
		Assert.Equal("Attack: 6", Play.Screen("Attack"));
		Assert.Equal("MinionCost: 50", Play.Screen("MinionCost"));
		Play.Do("click AttackUp");
		Assert.Equal("Attack: 8", Play.Screen("Attack"));
		Assert.Equal("MinionCost: 100", Play.Screen("MinionCost"));
		Assert.Equal("Gold: 950", Play.Screen("Gold"));
		// AttackUp raises attack from 6 to 8 for 50 gold (1000 to 950), doubles the next cost to
		// 100 and saves the upgrade level 1.
		Assert.Equal(1, (int)Play.Saved("player.updates[0].attack"));
	}

	[Fact]
	public void UpgradeButtonsStopAtLevelAndKernelCap() {
		Play.StartWith(g => { g["player"]["level"] = 2; g["player"]["gold"] = 1000; });
		Play.Do("click OpenRightBar", "click Minions", "click Archer", "click AttackUp");
		// At level 2 one attack upgrade is allowed, and then the button is gone.
		Assert.Contains("no active button AttackUp", Play.Do("click AttackUp"));
		// A kernel cap of 1 limits even a level-5 player to a single upgrade.
		Play.StartWith(g => { g["player"]["level"] = 5; g["player"]["gold"] = 1000; g["gameKernel"]["minions_max_level_update"] = 1; });
		Play.Do("click OpenRightBar", "click Minions", "click Archer", "click AttackUp");
		Assert.Contains("no active button AttackUp", Play.Do("click AttackUp"));
		// The hidden button's handler, called as a stale click would.
		Engine.Invoke(() => ((MinionUpdateController)UnityEngine.Object.FindObjectsOfType(typeof(MinionUpdateController))[0]).OnClickAttack());
		Play.Do("wait 0.1");
		// Gold stays 950: the stale click charged nothing past the cap.
		Assert.Equal("Gold: 950", Play.Screen("Gold"));
		Play.Do("click Spells", "click SpellButton 1", "click Button 1");
		// One spell upgrade costs 50, taking gold from 950 to 900.
		Assert.Equal("Gold: 900", Play.Screen("Gold"));
		Assert.Contains("no active button Button", Play.Do("click Button 2"));
	}

	[Fact]
	public void SpellBookListsUnlockedSpellsAndRaisesAStat() {
		// Spells 0 and 1 are unlocked, so Rock and Fireball are listed and Shield is not.
		Play.StartWith(g => { g["player"]["level"] = 3; g["player"]["gold"] = 1000; g["spellsUnlocked"] = new JArray(0, 1); });
		string screen = Play.Do("click OpenRightBar", "click Spells", "show");
		Assert.Contains("SpellLabel: Rock\nSpellLabel: Fireball\n", screen);
		Assert.DoesNotContain("SpellLabel: Shield", screen);
		Play.Do("click SpellButton 2");
		Assert.Equal("Value: 40", Play.Screen("Value"));
		Play.Do("click Button 1");
		Assert.Equal("Value: 45", Play.Screen("Value"));
		Assert.Equal("SpellCost: 100", Play.Screen("SpellCost"));
		// The fireball's value rises from 40 to 45 for 50 gold, and the next cost reads 100.
		Assert.Equal("Gold: 950", Play.Screen("Gold"));
	}

	[Fact]
	public void LevelUpSpendsSkillPointsAndKingStatsShowThem() {
		Play.StartWith(g => g["player"]["level"] = 4);
		Play.Do("click KingLifeUp", "click ManaRegenUp", "click ManaMaxUp");
		// Level 4 gives points for three upgrades: life 200 to 220, mana regen 6, mana max 110.
		Assert.Equal("KingLife: 220", Play.Screen("KingLife"));
		Assert.Equal("ManaRegen: 6", Play.Screen("ManaRegen"));
		Assert.Equal("ManaMax: 110", Play.Screen("ManaMax"));
		Play.Do("click Accept", "click OpenRightBar", "click KingStats");
		Assert.Equal("KingStatLife: 220", Play.Screen("KingStatLife"));
		Assert.Equal("KingStatManaRegen: 6", Play.Screen("KingStatManaRegen"));
		// The mana max upgrade is saved as a count of 1.
		Assert.Equal(1, (int)Play.Saved("player.manaUpdate"));
	}

	[Fact]
	public void SkillPointsRunOutAndTheWindowStaysClosed() {
		Play.StartWith(g => g["player"]["level"] = 3);
		Play.Do("click KingLifeUp", "click Accept", "wait 0.1");
		Assert.NotNull(Play.Screen("KingLife"));
		Play.Do("click ManaMaxUp");
		// At level 3 two points are spent, one on life and one on mana max, after which the other
		// buttons are disabled.
		Assert.Contains("KingLifeUp is not interactable", Play.Do("click KingLifeUp"));
		Assert.Contains("ManaRegenUp is not interactable", Play.Do("click ManaRegenUp"));
		Play.Do("click Accept", "wait 0.1");
		// With no points left, the window does not open again after Accept.
		Assert.Null(Play.Screen("KingLife"));
		// Saved life and mana upgrades add up to the two points spent.
		Assert.Equal(2, (int)Play.Saved("player.kingUpdate.life") + (int)Play.Saved("player.manaUpdate"));
	}
}
