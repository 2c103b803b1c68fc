/*
 * Shows and buys upgrades for one minion type. Each frame it reads the player's upgrade record for
 * that type and hides each of the four buttons whose level equals player level minus one or has
 * reached the kernel cap. It also refreshes the stat labels from the player's minion. Each click
 * handler checks gold and the same limits, pays the shared cost, raises one level by one and
 * saves. The labels pick up the change on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinionUpdateController : MonoBehaviour
{
    public Text attack;
    public Text defence;
    public Text life;
    public Text spawn;
    public Text goldCost;
    
    public Entity.Type type;

    public Image picture;
    public string name_minion;
    public Text name_text;

    public GameObject attackBtn;
    public GameObject lifeBtn;
    public GameObject defenceBtn;
    public GameObject spawnBtn;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        MinionUpdate update = Game.game.player.GetUpdate(this.type);

        // At player level 3, an attack level of 2 hides the button. Any level at or above
        // minions_max_level_update hides it too.
        if (update.attack == Game.game.player.level-1 || update.attack >= Game.game.gameKernel.minions_max_level_update)
        {
            attackBtn.SetActive(false);
        }
        else
        {
            attackBtn.SetActive(true);
        }
        
        if (update.defense == Game.game.player.level-1 || update.defense >= Game.game.gameKernel.minions_max_level_update)
        {
            defenceBtn.SetActive(false);
        }
        else
        {
            defenceBtn.SetActive(true);
        }
        
        if (update.life == Game.game.player.level-1 || update.life >=  Game.game.gameKernel.minions_max_level_update)
        {
            lifeBtn.SetActive(false);
        }
        else
        {
            lifeBtn.SetActive(true);
        }
        
        if (update.spawnTime == Game.game.player.level-1 || update.spawnTime >=  Game.game.gameKernel.minions_max_level_update)
        {
            spawnBtn.SetActive(false);
        }
        else
        {
            spawnBtn.SetActive(true);
        }

        // A single gold cost from the upgrade record covers all four stats.
        this.goldCost.text = Game.game.player.GetUpdate(this.type).GetCostGold().ToString();
        // The shown values come from the player's minion, not from the upgrade levels themselves.
        this.attack.text = Game.game.player.GetMinion(this.type).weapon.dmg.ToString();
        this.defence.text = Game.game.player.GetMinion(this.type).armor.ToString();
        this.life.text = Game.game.player.GetMinion(this.type).life.ToString();
        this.spawn.text = Game.game.player.GetMinion(this.type).timeSpawn.ToString();
        this.picture.sprite = Minions.getPicture(this.type);
        this.name_text.text = name_minion;
    }

    public void OnClickAttack()
    {
        // All three checks must pass: enough gold, and an attack level below both the player level
        // and the cap. If any check fails, nothing changes. The other handlers repeat this for
        // their own stat.
        if (Game.game.player.gold >= Game.game.player.GetUpdate(this.type).GetCostGold() && Game.game.player.GetUpdate(this.type).attack < Game.game.player.level && Game.game.player.GetUpdate(this.type).attack < Game.game.gameKernel.minions_max_level_update)
        {
            // Gold is deducted before the level rises, so the cost is read at the level before the
            // upgrade.
            Game.game.player.gold -= Game.game.player.GetUpdate(this.type).GetCostGold();
            Game.game.player.GetUpdate(this.type).attack++;
            // Saves after each purchase, so the spent gold and the new level are stored together.
            Game.SaveGame();
        }  
    }


    public void OnClickLife()
    {
        if (Game.game.player.gold >= Game.game.player.GetUpdate(this.type).GetCostGold() && Game.game.player.GetUpdate(this.type).life < Game.game.player.level && Game.game.player.GetUpdate(this.type).life < Game.game.gameKernel.minions_max_level_update)
        {
            Game.game.player.gold -= Game.game.player.GetUpdate(this.type).GetCostGold();
            Game.game.player.GetUpdate(this.type).life++;
            Game.SaveGame();
        }
    }


    public void OnClickDefence()
    {
        if (Game.game.player.gold >= Game.game.player.GetUpdate(this.type).GetCostGold() && Game.game.player.GetUpdate(this.type).defense < Game.game.player.level && Game.game.player.GetUpdate(this.type).defense < Game.game.gameKernel.minions_max_level_update)
        {
            Game.game.player.gold -= Game.game.player.GetUpdate(this.type).GetCostGold();
            Game.game.player.GetUpdate(this.type).defense++;
            Game.SaveGame();
        }
    }


    public void OnClickSpawn()
    {
        if (Game.game.player.gold >= Game.game.player.GetUpdate(this.type).GetCostGold() && Game.game.player.GetUpdate(this.type).spawnTime < Game.game.player.level && Game.game.player.GetUpdate(this.type).spawnTime < Game.game.gameKernel.minions_max_level_update)
        {
            Game.game.player.gold -= Game.game.player.GetUpdate(this.type).GetCostGold();
            Game.game.player.GetUpdate(this.type).spawnTime++;
            Game.SaveGame();
        }
    }

}
