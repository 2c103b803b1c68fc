/*
 * Every frame, recomputes the king's life, defence and attack from the upgrade levels in
 * Game.game.player.kingUpdate, plus mana regeneration, and shows them. The King created each frame
 * is used only to evaluate these upgrade formulas.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowKingStatsController : MonoBehaviour {

    public Text life;
    public Text defence;
    public Text attack;
    public Text manReg;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        King king = new King();
        life.text = king.GetLifeUpdate(Game.game.player.kingUpdate.life).ToString();
        defence.text = king.GetDefenseUpdate(Game.game.player.kingUpdate.defense).ToString();
        attack.text = king.GetAttackUpdate(Game.game.player.kingUpdate.attack).ToString();
        manReg.text = Game.game.player.GetManaRegeneration(Game.game.player.manaRegenerationUpdate).ToString();
    }
}
