/*
 * Shows the level, name and gold reward of the current skirmish's second player and starts the
 * match scene on OnFight. OnEnable repeats Start's reads, so the window is up to date each time it
 * is shown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowDetailController : MonoBehaviour {
    public Text level;
    public Text player;
    public Text gold;

    // Use this for initialization
    void Start () {
        level.text = Game.game.skirmish.player2.level.ToString();
        player.text = Game.game.skirmish.player2.name;
        gold.text = Game.game.skirmish.GetGoldReward().ToString();
    }

    void OnEnable() {
        level.text = Game.game.skirmish.player2.level.ToString();
        player.text = Game.game.skirmish.player2.name;
        gold.text = Game.game.skirmish.GetGoldReward().ToString();
    }

    public void OnFight() {
        ScenesManager.GoToGame2();
    }
}
