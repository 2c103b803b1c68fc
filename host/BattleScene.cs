/*
 * Builds the battle scene in one pass. It makes a camera, two kings from the shared unit builder,
 * and a canvas holding HUD bars, a pause menu and a game-over panel, then hands every piece to the
 * fields of a Game2Controller on the GameController object. A second HUD, PlayerStatusController
 * with SpellCastingController, gets its own bars and cast buttons under CastBar. Spawn and spell
 * buttons come from player1's lists; when Game.game, its skirmish or player1 is null, those lists
 * fall back to empty and no such buttons are made. The map is generated last, once both kings
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The scene "Kingdom": the battle of Game.game.skirmish, its two kings, HUD, spawn and spell
	/// buttons, pause menu, game-over panel, tutorial and dialog bubbles.
	/// </summary>
	public static class BattleScene {
		public static void Build() {
			Camera camera = Scenes.MainCamera(70, 8, 10, true);
			// Both kings share one controller type and differ only in layer name: Prefabs.Unit
			// puts the "Enemy" king's detector on PlayerDetector and this one's on EnemyDetector.
			PlayerKingdomController king = Prefabs.Unit<PlayerKingdomController>(Make.Obj("KingPlayer"), "Player");
			PlayerKingdomController enemy = Prefabs.Unit<PlayerKingdomController>(Make.Obj("KingEnemy"), "Enemy");
			Scenes.Clouds("Clouds", 70);

			Transform canvas = Make.Obj("Canvas").transform;
			Transform status = Make.Obj("StatusBar", canvas).transform;
			UIProgressBar health = Make.Add<UIProgressBar>("PlayerHealthBar", status);
			UIProgressBar manaBar = Make.Add<UIProgressBar>("ManaBar", status);
			Transform gold = Make.Obj("GoldBar", canvas).transform;
			Transform time = Make.Obj("TimeBar", canvas).transform;
			GameObject down = Make.Obj("DownBar", canvas);
			GameObject pause = Make.Obj("PauseMenu", canvas);
			Make.Text("Title", pause.transform, "Paused");
			// Hidden right after its title is made, so Resume and Quit, added under it below,
			// start hidden along with it.
			pause.SetActive(false);
			GameObject over = Make.Obj("GameOver", canvas);
			// Hidden before its result texts, stars and Continue button are added, so they all
			// start hidden with it.
			over.SetActive(false);
			GameObject cast = Make.Obj("CastBar", canvas);

			GameObject controller = Make.Obj("GameController");
			Game2Controller game = controller.AddComponent<Game2Controller>();
			game.playerController = king;
			game.enemy = enemy;
			game.buttons = down;
			game.playerHealthBar = health;
			game.manaBar = manaBar;
			game.life = Make.Text("Life", status);
			game.maxLife = Make.Text("MaxLife", status);
			game.mana = Make.Text("Mana", status);
			game.maxMana = Make.Text("MaxMana", status);
			game.gold_text = Make.Text("Gold", gold);
			game.time_text = Make.Text("Time", time);
			game.enemy_name = Make.Text("EnemyName", time);
			game.enemyHealthBar = Make.Add<UIProgressBar>("EnemyHealthBar", time);
			game.gesture2Controller = Prefabs.Gesture;
			game.menu = pause;
			game.gameOver = over;
			// Sits on the canvas, not in the pause menu, so it stays visible while the menu is
			// hidden; with no extra arguments, the Call looks up a parameterless OnPauseGame.
			Make.Button("Pause", canvas, game, "OnPauseGame");
			Make.Button("Resume", pause.transform, game, "OnResumeGame");
			Make.Button("Quit", pause.transform, game, "OnQuitGame");

			// The older HUD path: its own mana, bars and spell buttons.
			PlayerStatusController status2 = controller.AddComponent<PlayerStatusController>();
			status2.player = king;
			status2.MAX_MANA = 100;
			status2.playerHealthBar = Make.Add<UIProgressBar>("StatusHealthBar", cast.transform);
			status2.manaBar = Make.Add<UIProgressBar>("StatusManaBar", cast.transform);
			status2.gold_text = Make.Text("StatusGold", cast.transform);
			SpellCastingController casting = controller.AddComponent<SpellCastingController>();
			casting.gesture2Controller = Prefabs.Gesture;
			casting.statusController = status2;

			// One button per unit and spell the local side brings.
			List<GameObject> minions = new List<GameObject>(), spells = new List<GameObject>();
			// Null-conditional all the way down, so a missing game, skirmish or player yields no
			// buttons instead of an exception.
			Player player = Game.game?.skirmish?.player1;
			foreach (Entity.Type type in player?.minions ?? new List<Entity.Type>()) {
				Button button = Make.Button("Spawn" + Scenes.Title(type), down.transform);
				SpawnMinionButtonController spawn = button.gameObject.AddComponent<SpawnMinionButtonController>();
				spawn.type = type;
				spawn.image = Make.Add<Image>("Icon", button.transform);
				spawn.loading = Make.Add<Image>("Loading", button.transform).gameObject;
				spawn.timer = Make.Text(Scenes.Title(type) + "Timer", button.transform).gameObject;
				spawn.textgold = Make.Text("Cost", button.transform);
				// No arguments are wired, so the reflection in Call.Invoke looks up a
				// parameterless OnClick on the spawn controller.
				Make.Wire(button.gameObject, spawn, "OnClick");
				minions.Add(button.gameObject);
			}
			foreach (Spell.TypeSpell type in player?.spells ?? new List<Spell.TypeSpell>()) {
				// Each spell gets two buttons, both passing its type as the Call argument: one on
				// the down bar for game, one under CastBar for casting. Only the first goes into
				// the tutorial's spell list.
				spells.Add(Make.Button("Spell" + Scenes.Title(type), down.transform, game, "InstantiateSpell", type).gameObject);
				Make.Button("Cast" + Scenes.Title(type), cast.transform, casting, "InstantiateSpell", type);
			}

			GameOver2Controller result = over.AddComponent<GameOver2Controller>();
			result.finish_text = Make.Text("Result", over.transform);
			result.time_text = Make.Text("TimeLeft", over.transform);
			result.gold_text = Make.Text("GoldWon", over.transform);
			result.kill_text = Make.Text("ExpWon", over.transform);
			result.star1 = Star("Star1", over.transform);
			result.star2 = Star("Star2", over.transform);
			result.star3 = Star("Star3", over.transform);
			Make.Button("Continue", over.transform, result, "OnClickContinue");

			GameObject tutorial = Make.Obj("Tutorial", canvas);
			tutorial.AddComponent<Image>();
			Text text = Make.Text("Text", tutorial.transform);
			TutorialController tutor = tutorial.AddComponent<TutorialController>();
			tutor.statusBar = status.gameObject;
			tutor.goldBar = gold.gameObject;
			tutor.timeBar = time.gameObject;
			tutor.downBar = down;
			tutor.spellsList = spells;
			tutor.minionsList = minions;
			tutor.text = text;
			tutor.gameController = game;
			tutor.tutoOnScreenPrefab = Prefabs.GestureLine.transform;

			DialogController dialog = Make.Add<DialogController>("Dialog");
			dialog.bubble = Prefabs.Bubble;
			dialog.player = king.gameObject;

			// Relies on MainCamera having given the camera a Background child with a
			// SpriteRenderer; the enemy king is passed before the player's.
			game.mapGenerator = Scenes.Map(camera.transform.Find("Background").GetComponent<SpriteRenderer>(), enemy.gameObject, king.gameObject);
		}

		/// <summary>
		/// A star is a "*" text that starts inactive.
		/// </summary>
		static GameObject Star(string name, Transform parent) {
			GameObject star = Make.Text(name, parent, "*").gameObject;
			star.SetActive(false);
			return star;
		}
	}
}
