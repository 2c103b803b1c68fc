/*
 * Drives the main menu. Start opens its windows. Update redraws the player's name, gold, level and
 * exp each frame, and shows the level-up window while skill points remain. FindSkirmishGame reads
 * every player from the Firebase database and picks a random opponent. GetUser then loads that
 * opponent and builds the Skirmish the match scene uses.
 */
using Firebase.Database;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class Menu2Controller : MonoBehaviour {

	public Text gold;
	public Text level;
	public Text nameTxt, exp, maxExp;
	public UIProgressBar expBar;
	public GameObject rightBar;
	public GameObject detail;
	public GameObject modalPanel;
	public GameObject levelUpWindow;
	public GameObject loading;
	public GameObject menu;
	public GameObject windowQuest;
	public GameObject buildUI;
	public GameObject shopWindow;
	public GameObject windowKingdom;
	public GameObject windowSpell;
	public GameObject windowMinions;
	public GameObject windowKing;
	public GameObject windowUnlock;
	public GameObject windowMaps;
	public GameObject windowExit ;

	private bool rightBarOpen;
	/// <summary>
	/// Every window is activated here, while detail, the modal panel, level-up and loading start
	/// hidden.
	/// </summary>
	void Start () {
		AudioManager.Instance.MainScene ();
		detail.SetActive (false);
		modalPanel.SetActive (false);
		levelUpWindow.SetActive (false);
		loading.SetActive (false);
		menu.SetActive (true); 
		buildUI.SetActive (true);
		windowQuest.SetActive (true);
		shopWindow.SetActive (true);
		windowMinions.SetActive (true);
		windowSpell.SetActive (true);
		windowKingdom.SetActive (true);
		windowKing.SetActive (true);
		windowUnlock.SetActive (true);
		windowMaps.SetActive (true);
		windowExit.SetActive (true);
}
	
	// Update is called once per frame
	void Update () {
		CheckIfSkillPointsAviable ();
		nameTxt.text = Game.game.player.name;
		gold.text = Game.game.player.gold.ToString ();
		level.text = Game.game.player.level.ToString ();
		exp.text = Game.game.player.exp.ToString ();
		maxExp.text = Game.game.player.GetExpMaximum ().ToString ();
		// The float casts keep the ratio fractional: 150 of 400 gives 0.375.
		expBar.fillAmount = ((float)Game.game.player.exp / (float)Game.game.player.GetExpMaximum ());
		// Escape opens the exit window instead of quitting directly.
		if (Input.GetKeyDown(KeyCode.Escape))
			windowExit.GetComponent<EMOpenCloseMotion> ().Open (false);
	}

	public void Exit(){
		Application.Quit ();
	}

	void OnGUI() {
	}

	/// <summary>
	/// Loads every player, drops the local user, picks one at random and loads that player's
	/// kingdom. The replies are handled on the main thread.
	/// </summary>
	public void FindSkirmishGame() {
		loading.SetActive (true);
		menu.GetComponent<EMOpenCloseMotion> ().Close (false);
		FirebaseDatabase.DefaultInstance.RootReference.Child (LoadingController.DATABASE)
			.Child ("players").GetValueAsync ().ContinueWith (task => {
				// A faulted or canceled read has no result: the menu opens again.
				if (!task.IsFaulted && !task.IsCanceled) {
					DataSnapshot snapshot = task.Result;
					Dictionary<string, MiniPlayer> map = new Dictionary<string, MiniPlayer> ();
					foreach (DataSnapshot child in snapshot.Children) {
						string json = child.GetRawJsonValue ();
						MiniPlayer mp = JsonConvert.DeserializeObject<MiniPlayer> (json);
						// The local user's own entry is skipped, and a key seen twice keeps its
						// first entry.
						if (!mp.idUserGooglePlay.Equals (Game.game.userIdGooglePlay)) {
							if (!map.ContainsKey (child.Key)) {
								map.Add (child.Key, mp);
							}
						}
					}
					// getInt's upper bound is exclusive. With no other player the menu opens again.
					if (map.Count == 0) {
						loading.SetActive (false);
						menu.GetComponent<EMOpenCloseMotion> ().Open (false);
						return;
					}
					int i = Rand.GetInstance ().getInt (0, map.Count);
					List<string> keys = new List<string> (map.Keys);
					GetUser (map [keys[i]], keys[i]);
				} else {
					loading.SetActive (false);
					menu.GetComponent<EMOpenCloseMotion> ().Open (false);
				}
				}, TaskScheduler.FromCurrentSynchronizationContext ());
	}

	/// <summary>
	/// Reads the chosen user's saved game. The local player becomes player1, and the opponent's
	/// player becomes player2 with their unlocked minions as its roster. The side is picked at
	/// random. An empty or missing record, or a failed read, reopens the menu.
	/// </summary>
	void GetUser(MiniPlayer player , string id) {
		FirebaseDatabase.DefaultInstance.RootReference.Child (LoadingController.DATABASE)
			.Child ("users").Child(id).GetValueAsync () .ContinueWith (task => {
				if (!task.IsFaulted && !task.IsCanceled) {
					DataSnapshot snapshot = task.Result;
					string json = snapshot.GetRawJsonValue ();
					if (json != null && !json.Equals (string.Empty)) {
						Game game = Game.Deserialize (json);
						Skirmish s = new Skirmish ();
						s.player1 = Game.game.player;
						s.player2 = game.player;
						s.player2.minions = game.minionsUnlocked;
						s.CalculateReward ();
						s.playerOnRight = Rand.GetInstance ().getBool ();
						Game.game.skirmish = s; 
						Game.game.currentScenario = null;
						detail.SetActive (true);
					} else {
						menu.GetComponent<EMOpenCloseMotion> ().Open (false);
					}
				} else {
					menu.GetComponent<EMOpenCloseMotion> ().Open (false);
				}
				// Runs after every branch, so loading is always hidden once the reply arrives.
				loading.SetActive (false);
			}, TaskScheduler.FromCurrentSynchronizationContext ());

	}



	/// <summary>
	/// Called every frame from Update, so while points remain the window reopens whenever it is
	/// closed.
	/// </summary>
	public void CheckIfSkillPointsAviable() {
		if (Game.game.player.GetSkillPointsAvailable() > 0) {
			if (!levelUpWindow.activeSelf) {
				levelUpWindow.SetActive (true);
				modalPanel.SetActive (true);
			}
		} 
	}

	/// <summary>
	/// rightBarOpen tracks the bar's state, so each click flips it.
	/// </summary>
	public void OnClickOpenRightBar() {
		if (rightBarOpen) {
			rightBar.GetComponent<EMOpenCloseMotion> ().Close (true);
			rightBarOpen = false;
		} else {
			rightBar.GetComponent<EMOpenCloseMotion> ().Open (true);
			rightBarOpen = true;
		}
	}
}
