/*
 * Drives the player's health and mana bars each frame and keeps a gold counter shown in a text
 * field. Mana regenerates at the current game player's rate, or at 8 per second without a game,
 * and is clamped to MAX_MANA.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatusController : MonoBehaviour {

    public PlayerKingdomController player;

    /// <summary>
    /// The mana parameters
    /// </summary>
    public float mana;
    public float MAX_MANA;

    // POINTS

    public int goldTotal;

    /// <summary>
    /// UI parameters;
    /// </summary>

    // PLAYER HEALTH
    // Barra de vida del player
    public UIProgressBar playerHealthBar;
    // BARRA DE PODER
    public UIProgressBar manaBar;

    public Text gold_text;

     /// <summary>
     /// Shows zero gold at start, whatever goldTotal holds.
     /// </summary>
     void Start () {
        gold_text.text = "0";
    }

    /// <summary>
    /// Mana is reloaded before the bars are drawn, so the bar shows this frame's value.
    /// </summary>
    void Update () {
        ReloadMana();
        UpdateBars();
    }

    void UpdateBars() {
        playerHealthBar.fillAmount = player.Entity.life / player.Entity.maxLife; ;
        manaBar.fillAmount = mana / MAX_MANA;
    }

    /// <summary>
    /// Example without a game: at deltaTime 0.1 mana rises by 0.8, capped at MAX_MANA.
    /// </summary>
    void ReloadMana() {
        if(Game.game != null){
            mana += Game.game.player.GetManaRegeneration() * Time.deltaTime;
        }else{
            mana += 8 * Time.deltaTime;
        }
        if (mana > MAX_MANA) {
            mana = MAX_MANA;
        }
    }

    /// <summary>
    /// Adds to the running total and refreshes the label with the new sum.
    /// </summary>
    public void AddGold(int gold) {
        goldTotal += gold;
        gold_text.text = goldTotal.ToString();
    }

}
