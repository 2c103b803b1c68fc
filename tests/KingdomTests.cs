/*
 * Drives the kingdom's build mode through Play's typed commands (press, click, move, wait,
 * release) and checks both the screen and the saved JSON database. StartWith edits the saved
 * kingdom of a first run and starts again on it, and Item appends the entries it needs. Built and
 * Rotated read back only the entries whose isBuild is true. Place gives the command order that
 * drags a new piece from a palette button onto a cell, and Counts collects the shown "Count: "
 * values.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class KingdomTests {
	[Fact]
	public void BuildModePlacesApplySavesCancelDrops() {
		Play.Start();
		Play.Do("click Build", "wait 1");
		// "2,1,2,1,1,1" is the set of Count lines that build mode shows on a fresh game; later
		// steps compare against it.
		Assert.Equal("2,1,2,1,1,1", Counts());
		Play.Do(Place("85 0", 1));
		Play.Do(Place("87 0", 3));
		// A 3-wide trap snaps one cell left of the pointer, so the cannon dropped at 101 is saved
		// at 100.
		Play.Do(Place("101 0", 6));
		Play.Do("click Apply");
		Assert.Equal("block9 85,0", Built("blocks"));
		Assert.Equal("SOLDIER 87,0", Built("guardians"));
		Assert.Equal("CANNON 100,0", Built("traps"));
		Play.Do("click Build", "wait 1");
		Play.Do(Place("95 0", 1));
		Play.Do("click Cancel");
		// Cancel drops the unapplied block at 95, so only one building object remains in the scene
		// and the save is unchanged.
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<BuildingController>() != null);
		Assert.Equal("block9 85,0", Built("blocks"));
		// The block moved away and cancelled stands at 85 again: a new one dragged there stays beside it.
		Play.Do("click Build", "wait 1", "press 85.5 0.5", "move 97 0", "wait 0.2", "release", "click Cancel", "click Build", "wait 1");
		Play.Do("press 90 0", "click BuildButton 1", "wait 0.2", "move 85 0", "wait 0.2", "release", "click Apply");
		Assert.Equal("block9 85,0;block9 90,0", Built("blocks"));
		Play.Restart();
		// After reloading from the database file, exactly one building stands at x 85, so the
		// moved and cancelled block left no second copy there.
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<BuildingController>() != null && g.transform.position.x == 85);
	}

	[Fact]
	public void ChestOpensDropsGoldAndCountsDown() {
		// The chest is saved as built with a date of 1; before it is opened, no Hour line is on
		// screen.
		StartWith(k => Item(k, "traps", Trap.TrapType.CHEST, 101, 0)["date"] = 1);
		Assert.Null(Play.Screen("Hour"));
		Play.Do("press 101 0.5", "release", "wait 4");
		// The chest holds 10 coins of 1.
		Assert.Equal("Gold: 510", Play.Screen("Gold"));
		Assert.Equal(510, (int)Play.Saved("player.gold"));
		// Opening it starts a countdown whose text begins "Hour: 0:5".
		Assert.StartsWith("Hour: 0:5", Play.Screen("Hour"));
		// The built trap's saved date is rewritten to a value above the 1 set up.
		Assert.True((long)Play.Saved("player.kingdom.traps").First(t => (bool)t["isBuild"])["date"] > 1);
	}

	[Fact]
	public void UnlockedWindowShowsHeaderBodyAndPicture() {
		Play.Start();
		GameObject window = Engine.SceneObjects.First(g => g.name == "UnlockWindow");
		UnlockedWindowController unlocked = window.GetComponent<UnlockedWindowController>();
		// No button can call Set (its argument is an enum), so the test calls it on the hub's window.
		Engine.Invoke(() => { window.GetComponent<EMOpenCloseMotion>().Open(false); unlocked.Set(Entity.Type.KNIGHT); });
		Play.Do("wait 0.1");
		Assert.Equal("Header: Unlocked!", Play.Screen("Header"));
		Assert.Equal("Body: A new unit joins your army.", Play.Screen("Body"));
		// Set picks the body text and the picture by the kind of enum it is given: unit, spell or
		// trap.
		Assert.Equal("knight_picture", unlocked.image.sprite.name);
		Engine.Invoke(() => unlocked.Set(Spell.TypeSpell.FIREBALL));
		Assert.Equal("Body: A new spell is in your book.", Play.Screen("Body"));
		Assert.Equal("fireball_1", unlocked.image.sprite.name);
		Engine.Invoke(() => unlocked.Set(Trap.TrapType.CANNON));
		Assert.Equal("Body: A new trap is ready to build.", Play.Screen("Body"));
		Assert.Equal("cannon_picture", unlocked.image.sprite.name);
	}

	[Fact]
	public void CameraDragsClampsZoomsWithinLimitsAndSkyWraps() {
		Play.Start();
		Camera camera = Camera.main;
		CameraScript script = camera.GetComponent<CameraScript>();
		Transform cloud1 = GameObject.Find("Cloud1").transform, cloud2 = GameObject.Find("Cloud2").transform;
		float x1 = cloud1.position.x, x2 = cloud2.position.x;
		Play.Do("press 100 8", "move 98 9", "release");
		Assert.Equal(new Vector3(99, 7, -15), camera.transform.position);
		Play.Do("press 100 8", "move 60 8", "release");
		// A long drag stops at clampXmax; the first cloud jumps about 110 units while the second
		// only shifts slightly.
		Assert.Equal(script.clampXmax, camera.transform.position.x);
		Assert.InRange(cloud1.position.x - x1, 110, 111);
		Assert.InRange(cloud2.position.x - x2, 0.01f, 1);
		Play.Do("press 90 8", "move 130 8", "release");
		Assert.Equal(script.clampXmin, camera.transform.position.x);
		Assert.InRange(cloud2.position.x - x2, 110, 111);
		// Thirty wheel steps in bring the orthographic size down to about 8, and a hundred steps
		// out stop it near 17, the zoom limits.
		Play.Do(Enumerable.Repeat("wheel 1", 30).ToArray());
		Assert.InRange(camera.orthographicSize, 8, 8.11f);
		Play.Do(Enumerable.Repeat("wheel -1", 100).ToArray());
		Assert.InRange(camera.orthographicSize, 16.89f, 17);
	}

	[Fact]
	public void CreationModePaletteBlockIsPlacedAndApplied() {
		Play.Start();
		// In CreationMode, "New block9" is the palette entry used in place of a numbered
		// BuildButton.
		Play.Do("scene CreationMode", "click Build", "wait 1", "press 85 0", "click New block9", "wait 0.2", "release", "click Apply");
		Assert.Equal("block9 85,0", Built("blocks"));
		// A kind the save holds none of: Apply throws; as on the engine, the error is logged and the game goes on.
		string log = Play.Do("click Build", "wait 1", "press 87 0", "click New block12", "wait 0.2", "release", "click Apply", "click Cancel", "wait 1");
		// Do returns everything the commands printed, and the logged exception name shows up in
		// it.
		Assert.Contains("KeyNotFoundException", log);
		Assert.Equal("block9 85,0", Built("blocks"));
	}

	[Fact]
	public void BuildModeRefusesCellsOutOfRangeOrTakenAndAcceptsFreeOnes() {
		Play.Start();
		Play.Do("click Build", "wait 1");
		// The x values 79 and 105 and the y values -1 and 15 are refused; the counts stay at the
		// baseline, so nothing was placed.
		foreach (string cell in new[] { "79 0", "105 0", "85 -1", "85 15" }) {
			Play.Do(Place(cell, 1));
			Assert.Equal("2,1,2,1,1,1", Counts());
		}
		// 104,14 lies at the far corner and is accepted.
		Play.Do(Place("104 14", 1));
		// Dragged onto the king, a block stays on the last free cell.
		Play.Do("press 86 5", "click BuildButton 1", "wait 0.2", "move 92 1", "wait 0.2", "release");
		// A 3 wide trap snaps one cell left of the pointer and, blocked by the king, moves beside it.
		Play.Do(Place("91 0", 5));
		Assert.Equal("1,2,1,1", Counts());
		Play.Do("click Apply");
		Assert.Equal("block9 104,14;block9 86,5", Built("blocks"));
		Assert.Equal("CANNON 89,0", Built("traps"));
	}

	[Fact]
	public void DeleteCreditsTheDeletedKindsButton() {
		// Emptying the three lists first leaves only the entries added here: one built block and
		// one built cannon, plus a block and a soldier with isBuild false.
		StartWith(k => {
			k["blocks"] = new JArray();
			k["guardians"] = new JArray();
			k["traps"] = new JArray();
			Item(k, "blocks", Block.Type.block9, 85, 0);
			Item(k, "blocks", Block.Type.stone1, 0, 0)["isBuild"] = false;
			Item(k, "guardians", Entity.Type.SOLDIER, 0, 0)["isBuild"] = false;
			Item(k, "traps", Trap.TrapType.CANNON, 100, 0);
		});
		Play.Do("click Build", "wait 1");
		Assert.Equal("1,1", Counts());
		// Selecting the cannon and then the block, each followed by Delete, removes both from the
		// build.
		Play.Do("press 101 0.5", "release", "click Delete", "press 85.5 0", "release", "click Delete");
		Assert.Equal("1,1,1,1", Counts());
		Play.Do("click Apply");
		// The empty string means neither list still holds a built entry.
		Assert.Equal("", Built("blocks") + Built("traps"));
	}

	[Fact]
	public void RotateTogglesIsRotatedInTheSave() {
		StartWith(k => {
			Item(k, "blocks", Block.Type.block12, 85, 0);
			Item(k, "blocks", Block.Type.block12, 88, 14);
		});
		// Each press lands inside a block's area and selects it; Rotated reads the saved flags in
		// list order.
		Play.Do("click Build", "wait 1", "press 86 0", "release", "click Rotate", "press 89 14", "release", "click Rotate", "click Apply");
		Assert.Equal("True,False", Rotated());
		// Rotating the first block again sets it back to false.
		Play.Do("click Build", "wait 1", "press 85.5 0.5", "release", "click Rotate", "click Apply");
		Assert.Equal("False,False", Rotated());
	}

	/// <summary>
	/// The edit receives only the kingdom subtree of the user's saved player.
	/// </summary>
	static void StartWith(Action<JObject> edit) {
		Play.StartWith(user => edit((JObject)user["player"]["kingdom"]));
	}

	static JObject Item(JObject kingdom, string list, Enum type, int x, int y) {
		// Guardians store their kind under "minion", the other lists under "type", and the enum is
		// stored as its integer.
		JObject item = new JObject { [list == "guardians" ? "minion" : "type"] = Convert.ToInt32(type), ["isBuild"] = true, ["x"] = x, ["y"] = y };
		((JArray)kingdom[list]).Add(item);
		return item;
	}

	static string Built(string list) {
		Type type = list == "blocks" ? typeof(Block.Type) : list == "traps" ? typeof(Trap.TrapType) : typeof(Entity.Type);
		// The enum used to name entries is chosen by list name; built entries become "NAME x,y"
		// joined by ';', or "" when there are none.
		return string.Join(";", Play.Saved("player.kingdom." + list).Where(i => (bool)i["isBuild"]).Select(i => Enum.GetName(type, (int)(i["type"] ?? i["minion"])) + " " + i["x"] + "," + i["y"]));
	}

	static string Rotated() {
		return string.Join(",", Play.Saved("player.kingdom.blocks").Where(b => (bool)b["isBuild"]).Select(b => (bool)b["isRotated"]));
	}

	static string[] Place(string cell, int button) {
		// The press must come before the button click, so the new piece is held under the pointer
		// until the release.
		return new[] { "press " + cell, "click BuildButton " + button, "wait 0.2", "release" };
	}

	static string Counts() {
		// Substring(7) strips the seven characters of "Count: ", keeping the values in screen
		// order.
		return string.Join(",", Play.Do("show").Split('\n').Where(l => l.StartsWith("Count: ")).Select(l => l.Substring(7)));
	}
}
