/*
 * Runs one skirmish match between the local player and an opponent driven by AI. Each unpaused
 * frame it checks for an end, refreshes the gold, clock and bars, recharges both mana pools and
 * gives the opponent one move. Minions and spells are paid from PlayerGameController mana. The
 * local player's spells pass through a Gesture2Controller overlay, which calls back into
 * SpellCast. FinishGame hands the result to GameOver2Controller and stops the per-frame work.
 */
using Firebase.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game2Controller : MonoBehaviour {

	/// <summary>
	/// Start replaces both with wrappers around the skirmish's players: player1 is the local side,
	/// whose mana feeds the bar and buttons, and player2 is the opponent.
	/// </summary>
	public PlayerGameController player1;
	public PlayerGameController player2;

	private float time = 0;
	public PlayerKingdomController playerController;
	public PlayerKingdomController enemy;

	public GameObject buttons;

	private Vector3 playerSpawnPoint;
	private float spawnTime = 0f;
	private MenuEntityGeneratorController generator;

	public UIProgressBar playerHealthBar;
	public UIProgressBar manaBar;
	public UIProgressBar enemyHealthBar;
	public GenerateMap mapGenerator;
	public GameObject gesture2Controller;
	public Text time_text, gold_text;
	bool isFinish;
	/// <summary>
	/// Match length in seconds. At 300 the clock starts at 5:00, and once time passes it with the
	/// opponent's king alive, the match is lost.
	/// </summary>
	private float TIME = 300f;

	public GameObject gameOver;
	public GameObject menu;

	public bool isPaused;

	public Text enemy_name;

	bool enemyKingDead;
	public bool playerInvoked;
	public bool spellInvoked;

	public bool spellButtonPressed;


	public Text life;
	public Text maxLife;
	public Text mana;
	public Text maxMana;
	
	private Vector3 lastPosition, force;
	
	void Start () {
		AudioManager.Instance.World1Scene();
		player1 = new PlayerGameController (Game.game.skirmish.player1);
		player2 = new PlayerGameController (Game.game.skirmish.player2);
		enemy_name.text = Game.game.skirmish.player2.name;
		time = 0f;
		isFinish = false;
		SetUpdatesPlayer ();
		SetUpdatesEnemy ();
		maxMana.text = player1.MAX_MANA.ToString ();
		maxLife.text = playerController.Entity.maxLife.ToString ();
	}

	void SetUpdatesPlayer() {
		playerController.Entity.ApplyUpdate (Game.game.skirmish.player1.kingUpdate);
	} 

	void SetUpdatesEnemy() {	
		enemy.Entity.ApplyUpdate (Game.game.skirmish.player2.kingUpdate);
	}

	void Update () {
		// isFinish is only checked on entry, so on the frame CheckIfEnd ends the match the rest of
		// this block, AI included, still runs once.
		if (!isFinish && !isPaused) {
			CheckIfEnd ();
			UpdateGold ();
			UpdateTime ();
			UpdateBars ();
			player1.RechargeMana();
			player2.RechargeMana ();
			player2.RechargeSpells ();
			AI ();
		}

	}

	/// <summary>
	/// Builds 20 points starting at target, each 1.2 further along x (leftward when playerOnRight,
	/// else rightward) and 0.4 higher. Example: target (10, 0) with playerOnRight gives (10, 0),
	/// (8.8, 0.4) up to (-12.8, 7.6).
	/// </summary>
	Vector2[] GetSpellLine(Vector2 target) {
		if (Game.game.skirmish.playerOnRight) {
			Vector2[] vs = new Vector2[20];
			float x = target.x;
			float y = target.y;
			for (int i = 0; i < 20; i++){
				vs[i] = new Vector2 (x, y);
				x -= 1.2f;
				y += 0.4f;
			}
			return vs;
		}	else {
			Vector2[] vs = new Vector2[20];
			float x = target.x;
			float y = target.y;
			for (int i = 0; i < 20; i++){
				vs[i] = new Vector2 (x, y);
				x += 1.2f;
				y += 0.4f;
			}
			return vs;
		}
	}

	/// <summary>
	/// Reverses the array, so a line from GetSpellLine starts at its far end and finishes on the
	/// target.
	/// </summary>
	public List<Vector2> VectorToList(Vector2[] v) {
		List<Vector2> vl = new List<Vector2> ();
		for (int i = v.Length - 1; i >= 0; i--) {
			vl.Add (v [i]);
		}
		return vl;
	}

	/// <summary>
	/// If a charged spell is affordable, ROCK aims at a random local building and FIREBALL at a
	/// random local minion, falling back to a spawn with no target. Another charged type or short
	/// mana does nothing. Uncharged, it tries a random unlocked minion, paid only when mana covers
	/// its timeSpawn.
	/// </summary>
	public void AI() {
		Spell.TypeSpell spell = player2.IsAnySpellCharged ();
		if (spell != Spell.TypeSpell.NONE) {
			Spell s = Game.game.skirmish.player2.GetSpell (spell );
			if (player2.mana >= s.mana && !isPaused) {
				if (spell == Spell.TypeSpell.ROCK) {
					GameObject building = GetRandomPlayerBuilding ();
					if (building != null) {
						SpellCast (spell, VectorToList(GetSpellLine (building.transform.position)), !Game.game.skirmish.playerOnRight);
						player2.UseSpell (spell);
						player2.mana -= s.mana;
					} else {
						// An empty minions list has no valid index here.
						InstantiateEnemy (Game.game.skirmish.player2.minions [Rand.GetInstance().getInt (0, Game.game.skirmish.player2.minions.Count)]);
					}
				} else if (spell == Spell.TypeSpell.FIREBALL) {
					GameObject minion = GetRandomPlayerMinion ();
					if (minion != null) {
						SpellCast (spell, VectorToList (GetSpellLine (minion.transform.position)), !Game.game.skirmish.playerOnRight);
						player2.UseSpell (spell);
						player2.mana -= s.mana;
					} else {
						InstantiateEnemy (Game.game.skirmish.player2.minions [Rand.GetInstance().getInt (0, Game.game.skirmish.player2.minions.Count)]);
					}
				}
			}
		} else {
			InstantiateEnemy (Game.game.skirmish.player2.minions[Rand.GetInstance().getInt(0, Game.game.skirmish.player2.minions.Count)]);
		}

	}

	/// <summary>
	/// Makes minions.Length random picks, repeats allowed, and returns the first non-building whose
	/// isEnemy equals playerOnRight, which marks the local side. Returns null if no pick matches.
	/// </summary>
	public GameObject GetRandomPlayerMinion() {
		EntityController[] minions = (EntityController[])GameObject.FindObjectsOfType (typeof(EntityController));
		for (int i = 0; i < minions.Length; i++) {
			EntityController minion = minions [Rand.GetInstance().getInt (0, minions.Length)];
			if (Game.game.skirmish.playerOnRight && minion.isEnemy || !Game.game.skirmish.playerOnRight && !minion.isEnemy) {
				if (!minion.IsBuilding ()) {
					return minion.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same random picks over every BuildingController, returning the first one on the local side,
	/// or null.
	/// </summary>
	public GameObject GetRandomPlayerBuilding() {
		BuildingController[] buildings = (BuildingController[])GameObject.FindObjectsOfType (typeof(BuildingController));
		if (buildings != null) {
			for (int i = 0; i < buildings.Length; i++) {
				BuildingController building = buildings [Rand.GetInstance().getInt (0, buildings.Length)];
				if (Game.game.skirmish.playerOnRight && building.isEnemy || !Game.game.skirmish.playerOnRight && !building.isEnemy) {
					return building.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// All three checks run in the same frame, so a king death and the timeout can both call
	/// FinishGame. When both kings die in the same frame, the loss stands.
	/// </summary>
	void CheckIfEnd() {
		if (playerController.IsDead) {
			FinishGame (false);
			gameOver.SetActive (true);
		}
		if (enemy.IsDead && !enemyKingDead && !playerController.IsDead) {
			FinishGame (true);
			enemyKingDead = true;
		}
		if (time > TIME) {
			if (!enemy.IsDead) {
				FinishGame (false);
			}
			gameOver.SetActive (true);
		}
	}

	void FinishGame(bool win) {
		// SetResult runs before gameOver is activated, so OnEnable reads the right win flag. On a
		// win the gold reward is added to skirmish.gold first, so OnEnable credits it too. On a
		// loss the caller activates gameOver.
		buttons.SetActive (false);
		// Passes the time left (TIME - time, at least 0), which GameOver2Controller uses for the
		// stars and the shown time.
		gameOver.GetComponent<GameOver2Controller> ().SetResult (win, Mathf.Max (TIME - time, 0), 0);
		if (win) {
			Game.game.skirmish.gold += Game.game.skirmish.GetGoldReward ();
			isFinish = true;
			gameOver.SetActive (true);
		} else {
			isFinish = true;
		}
	}

	void UpdateGold() {
		gold_text.text = Game.game.skirmish.gold.ToString ();
	}

	void UpdateTime() {
		// Example: 125.7 s left gives minutes 2 and seconds RoundToInt(5.7) = 6, shown as 2:06.
		// With 59.7 s left, seconds rounds to 60, so the first branch shows 1:00.
		time += Time.deltaTime;
		float t = TIME - time;
		if (t > 0) {
			int minutes = Mathf.RoundToInt(Mathf.Floor (t / 60));
			int seconds =  Mathf.RoundToInt(t - (minutes * 60));
			if (seconds == 60) {
				time_text.text = (minutes + 1).ToString () + ":00";
			} else if (seconds >= 10) {
				time_text.text = minutes.ToString () + ":" + seconds.ToString ();
			} else {
				time_text.text = minutes.ToString () + ":0" + seconds.ToString ();
			}
		} else {
			time_text.text = "0:0";
		}
	}

	void UpdateBars() {
		// Each bar gets current over maximum. The mana label rounds and shows anything below 0 as
		// 0.
		playerHealthBar.fillAmount = playerController.Entity.life / playerController.Entity.maxLife;
		enemyHealthBar.fillAmount = enemy.Entity.life / enemy.Entity.maxLife;
		manaBar.fillAmount = player1.mana / player1.MAX_MANA;
		int mana_int = Mathf.RoundToInt (player1.mana);
		if (mana_int < 0) {
			mana_int = 0;
		}
		mana.text = mana_int.ToString ();
		life.text = Mathf.Round(playerController.Entity.life).ToString ();
	}

	Entity GetEnemy(Entity.Type type) {
		return Game.game.GetMinion (type);
	}

	/// <summary>
	/// For FIREBALL and ROCK isEnemy chooses the owning side. SHIELD ignores it, always reads the
	/// local player's spell and uses only target[0].
	/// </summary>
	public void SpellCast(Spell.TypeSpell spell,  List<Vector2> target, bool isEnemy) {
		switch(spell){
		case Spell.TypeSpell.ROCK:
			GameObject projectile = Instantiate (Items.PROJECTILE) as GameObject;
			projectile.GetComponent<RockController> ().SetTarget(target);
			projectile.GetComponent<RockController> ().isEnemy = isEnemy;
			break;
		case Spell.TypeSpell.FIREBALL:
			GameObject fireball = Instantiate(Spells.fireball) as GameObject;
			fireball.GetComponent<FireballController> ().SetTarget(target);
			fireball.GetComponent<FireballController> ().isEnemy = isEnemy;
			break;
		case Spell.TypeSpell.SHIELD:
			GameObject shield = Instantiate (Spells.shield);
			shield.GetComponent<ShieldKingController> ().time = ((Shield)Game.game.player.GetSpell (spell)).duration;
			shield.GetComponent<ShieldKingController> ().isEnemyShield = false;
			shield.GetComponent<ShieldKingController> ().target = target [0];
			break;
		}
		// Set for the local player's casts only: their side is playerOnRight.
		if (isEnemy == Game.game.skirmish.playerOnRight) {
			spellInvoked = true;
		}
	}

	/// <summary>
	/// Mana is paid when the drawing overlay opens, not when the spell lands. The overlay casts
	/// after nPointsRequested points (1 for SHIELD), otherwise on release. Short mana or a pause
	/// returns false with nothing spent.
	/// </summary>
	public bool InstantiateSpell(Spell.TypeSpell type) {
		Spell spell =  Game.game.player.GetSpell (type);		
		if (player1.mana >= spell.mana && !isPaused) {
			spellButtonPressed = true;
			GameObject g = Instantiate (gesture2Controller);
			g.GetComponent<Gesture2Controller> ().gameController = this;
			g.GetComponent<Gesture2Controller> ().spell = type;
			if (Spell.TypeSpell.SHIELD.Equals (type)) {
				g.GetComponent<Gesture2Controller> ().nPointsRequested = 1;
			}
			player1.mana -= spell.mana ;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A minion's spawn cost is its timeSpawn, taken from the opponent's mana. The unit goes to the
	/// opponent's spawn point with isEnemy set to !playerOnRight.
	/// </summary>
	public bool InstantiateEnemy(Entity.Type type) {
		Entity entity = Game.game.skirmish.player2.GetMinion (type);
		if (player2.mana >= entity.timeSpawn && !isPaused) {
			player2.mana -= entity.timeSpawn;
			Instantiate (entity , GetEnemySpawnPoint(), !Game.game.skirmish.playerOnRight);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Mirrors InstantiateEnemy for the local side, whose units get isEnemy equal to playerOnRight,
	/// and also sets playerInvoked.
	/// </summary>
	public bool InstantiatePlayer(Entity.Type type) {
		Entity entity = Game.game.skirmish.player1.GetMinion (type);
		if (player1.mana >= entity.timeSpawn && !isPaused) {
			player1.mana -= entity.timeSpawn; 
			Instantiate (entity, GetPlayerSpawnPoint(), Game.game.skirmish.playerOnRight);
			playerInvoked = true;
			return true;
	}
		return false;
}
	public Vector3 GetPlayerSpawnPoint() {
		Vector3 point;
		if (Game.game.skirmish.playerOnRight) {
			point = mapGenerator.GetSpawnPlayer2 ();
		} else {
			point = mapGenerator.GetSpawnPlayer1 ();
		} 
		return point;
	}

	public Vector3 GetEnemySpawnPoint() {
		Vector3 point;
		if (!Game.game.skirmish.playerOnRight) {
			point = mapGenerator.GetSpawnPlayer2 ();
		} else {
			point = mapGenerator.GetSpawnPlayer1 ();
		}
		return point;
	}

	/// <summary>
	/// If the prefab is missing obj stays null, and nothing is placed.
	/// </summary>
	GameObject Instantiate(Entity entity, Vector3 spawnPoint, bool isEnemy) {
		GameObject obj = null;
		UnityEngine.Object prefab = Minions.GetPrefab (entity.type);
		if (prefab  != null) {
			obj = Instantiate (prefab) as GameObject;
		}

		// isEnemy marks the right side, so the alternate Body sprite also goes on the local
		// player's units when playerOnRight.
		if (isEnemy && obj != null) {
			foreach (Transform t in obj.transform) {
				if (t.name.Equals ("Body")) {
					Sprite body = Minions.GetSpriteBody (entity.type);
					if (body != null) {
						t.GetComponent<SpriteRenderer> ().sprite = body;
					}
					break;
				}
			}
		}

		if (obj != null) {
			
			obj.transform.position = new Vector3 (spawnPoint.x, spawnPoint.y, -10);
			obj.GetComponent<EntityController> ().Entity = entity;
			obj.GetComponent<EntityController> ().isEnemy = isEnemy;
			// Only units whose isEnemy differs from playerOnRight, the opponent's, carry a 1-gold
			// Bounty.
			if (Game.game.skirmish.playerOnRight) {
				if (!isEnemy) {
					Bounty bounty = new Bounty ();
					bounty.gold = 1;
					obj.GetComponent<EntityController> ().Bounty = bounty; 		
				}
			} else {
				if (isEnemy) {
					Bounty bounty = new Bounty ();
					bounty.gold = 1;
					obj.GetComponent<EntityController> ().Bounty = bounty;
				}
			}
				}

		return obj;
	}



	/// <summary>
	/// timeScale 0 freezes Time.deltaTime, while isPaused also blocks Update, spawns and spell
	/// purchases.
	/// </summary>
	public void Pause() {
		isPaused = true;
		Time.timeScale = 0;
	}

	public void Resume() {
		isPaused = false;
		Time.timeScale = 1;
	}

	public void OnPauseGame() {
		Pause ();
		menu.SetActive (true);
	}

	public void OnResumeGame() {
		Resume ();
		menu.SetActive (false);
	}

	public void OnQuitGame() {
		// Resume runs first so the next scene does not start with time frozen.
		Resume ();
		ScenesManager.GoToBuild ();
	}


	public void OnDestroy ()
	{
		Resume ();
	}

}
