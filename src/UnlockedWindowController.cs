/*
 * Fills an unlock notice window. Start sets the localized header, and the Set overload chosen by
 * the argument's type (minion, spell or trap) sets the matching body text and picture, keeping the
 * picture's aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedWindowController : MonoBehaviour {

    public Text header;
    public Text body;
    public Image image;
	// Use this for initialization
	void Start () {
        header.text = Game.Language.GetText("idWindowUnlockedHeader");
    }
	
    public void Set(Entity.Type minion)
    {
        body.text = Game.Language.GetText("idWindowUnlockedBodyMinion");
        image.sprite = Minions.getPicture(minion);
        image.preserveAspect = true;
    }

    public void Set(Spell.TypeSpell spell)
    {
        body.text = Game.Language.GetText("idWindowUnlockedBodySpell");
        image.sprite = Spells.GetPicture(spell);
        image.preserveAspect = true;
    }

    public void Set(Trap.TrapType trap) {
        body.text = Game.Language.GetText("idWindowUnlockedBodyTrap");
        image.sprite = Traps.GetTrapPicture(trap);
        image.preserveAspect = true;
    }
}
