/*
 * Builds the spell book screen. On start it adds one button to a grid for each unlocked spell.
 * Clicking a button fills a detail window with that spell's picture, name, gold cost and one row
 * per upgradable stat, then opens the window. Each stat row stores its key in a
 * MetadataSpellUpdateBook component, so UpdateSpell can find the row again after a purchase. A
 * purchase spends gold, applies through the player, refreshes the shown value and cost, and saves
 * the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookSpellsController : MonoBehaviour
{
    public GameObject spellWindow;
    public GameObject spellPrefab;
    public GameObject spellsGrid;
    public GameObject statPrefab;
    public Text gold;

    public Spell.TypeSpell typeSpell;
    public Image picture;
    public Text nameSpell;
    public GameObject grid;
    
    // Start is called before the first frame update
    void Start()
    {
        List<Spell> spells = Game.game.GetSpells();
        for (int i = 0; i < spells.Count; i++)
        {
            if (Game.game.spellsUnlocked.Contains(spells[i].typeSpell))
            {
                GameObject spellButton = Instantiate(spellPrefab);
                spellButton.transform.SetParent(spellsGrid.transform);
                spellButton.transform.localScale = Vector3.one;
                // Copies the loop counter so each listener captures its own index. Capturing i
                // directly would leave every button holding the final value of i.
                int index = i;
                spellButton.GetComponent<Button>().onClick.AddListener(() => OnClickSpell(spells[index].typeSpell));
                spellButton.transform.Find("Icon").Find("Spell").GetComponent<Image>().sprite = Spells.GetPicture(spells[i].typeSpell);
                spellButton.GetComponentInChildren<Text>().text = Game.GetSpellName(spells[i].typeSpell);
            }
        }
    }

    private void SetSpellInfo(Spell.TypeSpell typeSpell)
    {

        Spell spellInfo = Game.game.player.GetSpell(typeSpell);

        picture.sprite = Spells.GetPicture(typeSpell);
        nameSpell.text = Game.GetSpellName(typeSpell);
        
        // Removes the rows left by a previously shown spell, so the grid lists only the current
        // spell's stats.
        foreach (Transform box in grid.transform)
        {
            Destroy(box.gameObject);
        }
        
  
        SpellUpdate spellUpdate = Game.game.player.GetSpellUpdate(typeSpell);
        // Without an upgrade record, the gold text keeps its earlier value and the grid stays
        // empty.
        if (spellUpdate != null)
        {
            gold.text = spellUpdate.GetGoldCost().ToString();
            foreach (Pair pair in spellUpdate.values)
            {
                GameObject stat = Instantiate(statPrefab);
                stat.transform.Find("Value").GetComponent<Text>().text = spellInfo.GetValue(pair.key).ToString();
                stat.transform.Find("Label").GetComponent<Text>().text = Game.Language.GetText(pair.key);
                stat.GetComponent<MetadataSpellUpdateBook>().data = pair.key;
                Button button = stat.GetComponentInChildren<Button>();
                if (button != null)
                {
                    // Hides the upgrade button when the stat level equals player level minus one
                    // or has reached the kernel cap. For example, at player level 5 a stat at
                    // level 4 gets no button.
                    if (spellUpdate.GetValue(pair.key) == Game.game.player.level-1 || Game.game.gameKernel.minions_max_level_update <= spellUpdate.GetValue(pair.key))
                    {
                        button.gameObject.SetActive(false);
                    }
                    else
                    {
                        button.gameObject.SetActive(true);
                        // Passes this row's Value text, so a purchase refreshes only that number.
                        button.onClick.AddListener(() => UpdateSpell(typeSpell, pair.key, stat.transform.Find("Value").GetComponent<Text>()));
                    }
                   
                }

                stat.transform.SetParent(grid.transform);
                stat.transform.localScale = Vector3.one;
            }
        }
    }

    private void UpdateSpell(Spell.TypeSpell typeSpell, string key, Text text)
    {
        SpellUpdate update = Game.game.player.GetSpellUpdate(typeSpell);
        // Buys only if gold covers the cost and the stat level is below both the player level and
        // the cap. Otherwise the click does nothing.
        if (Game.game.player.gold >= update.GetGoldCost() &&  update.GetValue(key) < Game.game.player.level && Game.game.gameKernel.minions_max_level_update > update.GetValue(key))
        {
            Game.game.player.gold -= update.GetGoldCost();
            Game.game.player.UpdateSpell(update, key);
            Spell spell = Game.game.player.GetSpell(typeSpell);
            text.text = spell.GetValue(key).ToString();
            gold.text = update.GetGoldCost().ToString();
            Game.SaveGame();
            foreach (Transform box in grid.transform)
            {
                // Matches the row by the key stored on its metadata component and stops at the
                // first match.
                if (box.GetComponent<MetadataSpellUpdateBook>().data.Equals(key))
                {
                    if (update.GetValue(key) == Game.game.player.level-1 || Game.game.gameKernel.minions_max_level_update <= update.GetValue(key))
                    {
                        box.Find("Button").gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
    }
    
    
    /// <summary>
    /// Fills the detail window before opening it through its open/close motion.
    /// </summary>
    public void OnClickSpell(Spell.TypeSpell typeSpell)
    {
        SetSpellInfo(typeSpell);
        EMOpenCloseMotion motion = spellWindow.GetComponent<EMOpenCloseMotion>();
        motion.Open(true);
    }
}
