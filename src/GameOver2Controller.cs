/*
 * Shows the end-of-match screen. SetResult lights stars from the time left, may record scenario
 * completion and stores the win flag. Activation then runs OnEnable, which credits the match gold,
 * and on a win the exp, to the player and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver2Controller : MonoBehaviour {

	public Text gold_text, time_text, kill_text;
	public Text finish_text;
	public bool win;
	public GameObject star1, star2, star3;

	// Use this for initialization
	void Start () {
		AudioManager.Instance.GameOverScene ();
	}

	/// <summary>
	/// skirmish.gold is credited on both outcomes; exp only on a win.
	/// </summary>
	void OnEnable(){
		if (win) {
			finish_text.text = Game.Language.GetText ("idGameOverWin");
			Bounty b = new Bounty ();
			b.exp = Game.game.skirmish.GetExpReward ();
			b.gold= Game.game.skirmish.gold;
			Game.game.player.AddBounty (b);
			Game.SaveGame ();
			gold_text.text = b.gold.ToString();
			kill_text.text = b.exp.ToString ();
		} else {
			finish_text.text = Game.Language.GetText ("idGameOverLose");
			Bounty b = new Bounty ();
			b.exp = 0;
			b.gold= Game.game.skirmish.gold;
			Game.game.player.AddBounty (b);
			Game.SaveGame ();
			gold_text.text = Game.game.skirmish.gold.ToString();
			kill_text.text = "0";
		}
	}

	public void SetResult(bool win, float time, int kills) {
		if (win) {
			switch (GetNumStars (time)) {
			case 1:
				star1.SetActive (true);
				break;
			case 2:
				star1.SetActive (true);
				star2.SetActive (true);
				break;
			case 3:
				star1.SetActive (true);
				star2.SetActive (true);
				star3.SetActive (true);
				break;
			}
			// Completion is only recorded when world and stage are both not -1.
			if (Game.game.skirmish.stage != -1 && Game.game.skirmish.world != -1) {
				Game.game.CompleteScenario (Game.game.skirmish.world,
					Game.game.skirmish.stage, GetNumStars (time));
			}
		}
		SetTime (time);
		this.win = win;
	}




	void SetTime(float time) {
		// Example: 125.7 s gives 2 minutes and FloorToInt(5.7) = 5, shown as "2:05".
		int seconds = Mathf.FloorToInt(time % 60);
		int minutes = Mathf.FloorToInt (time / 60);
		if (seconds >= 10) {
			time_text.text = minutes.ToString () + ":" + seconds.ToString ();
		} else {
			time_text.text = minutes.ToString () + ":0" + seconds.ToString ();
		}
	}

	/// <summary>
	/// Takes time left. Example: winning with 230 s left gives 3 stars, 90 s gives 2, 30 s gives 1.
	/// </summary>
	int GetNumStars(float time) {
		if (time >= 200) {
			return 3;
		} else if (time >= 60) {
			return 2;
		} 
		return 1;
	}

	public void OnClickContinue() {
		Game.game.skirmish = null; 
		ScenesManager.GoToBuild ();
	}
}
