/*
 * Each frame, shows life, mana regeneration and maximum mana, and enables the three upgrade
 * buttons only while skill points remain. Each upgrade click increments one counter on the player
 * and saves. OnClickApply saves and hides both this window and ModalPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowLevelUpController : MonoBehaviour {

    public Text life;
    public Text manReg;
    public Text manaMax;

    public Button buttonLife;
    public Button buttonMana;
    public Button buttonManaMax;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

        King king = new King();
        life.text = king.GetLifeUpdate(Game.game.player.kingUpdate.life).ToString();
        manReg.text = Game.game.player.GetManaRegeneration(Game.game.player.manaRegenerationUpdate).ToString();
        manaMax.text = Game.game.player.GetMana().ToString();

        int points = Game.game.player.GetSkillPointsAvailable();
        // A disabled Button component ignores clicks, so these buttons reach the upgrade handlers,
        // which do not check points themselves, only while points remain.
        if (points > 0) {
            buttonLife.enabled = true;
            buttonManaMax.enabled = true;
            buttonMana.enabled = true;
        } else {
            buttonManaMax.enabled = false; 
            buttonLife.enabled = false;
            buttonMana.enabled = false;
        }
    }

    public void OnClickApply() {
        Game.SaveGame();
        gameObject.SetActive(false);
        // GameObject.Find searches only active objects, so ModalPanel must still be active here.
        GameObject.Find("ModalPanel").SetActive(false);
    }

    public void OnClickUpdateLife() {
        Game.game.player.kingUpdate.life++;
        Game.SaveGame();
    }

    public void OnClickUpdateManaReg() {
        Game.game.player.manaRegenerationUpdate++;
        Game.SaveGame();
    }

    public void OnClickUpdateMana() {
        Game.game.player.manaUpdate++;
        Game.SaveGame();
    }
}
