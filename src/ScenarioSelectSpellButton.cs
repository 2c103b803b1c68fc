/*
 * Toggle for choosing a spell before a scenario. A static count across all instances caps active
 * choices at MAX_COUNT, and a click past the cap switches the Toggle back off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioSelectSpellButton : MonoBehaviour
{
    public Image spellImage;
    public bool active;
    private Spell.TypeSpell spellType;

    private const int MAX_COUNT = 3;

    public static int count = 0;
    
    public void SetSpellType(Spell.TypeSpell type)
    {
        spellType = type;
    }

    public Spell.TypeSpell GetSpellType()
    {
        return spellType;
    }

    public void SetImage(Sprite image)
    {
        this.spellImage.sprite = image;
    }

    public void OnClick()
    {
        // Deselecting still passes at the cap because active is true, and it lowers the shared
        // count.
        if (MAX_COUNT > count || active)
        {
            this.active = !this.active;
            if (this.active)
            {
                count++;
            }
            else
            {
                count--;
            }
        
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }
    }
} 
