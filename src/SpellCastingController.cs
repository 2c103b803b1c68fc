/*
 * Starts and resolves spell casts using mana held by PlayerStatusController. InstantiateSpell
 * checks the mana and spawns a gesture controller configured for the spell. SpellCast then spawns
 * the effect at the given targets and deducts 15 mana.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellCastingController : MonoBehaviour {

	public GameObject gesture2Controller;

	public PlayerStatusController statusController;

	/// <summary>
	/// Mana is only checked here, not deducted; the 15-point cost is taken later in SpellCast.
	/// SHIELD needs a single gesture point, while other spells keep the controller's default.
	/// </summary>
	public bool InstantiateSpell( Spell.TypeSpell type){
		if(statusController.mana >= 15){
			GameObject gesture2 = Instantiate( gesture2Controller);
			gesture2.GetComponent<Gesture2Controller>().controller = this;
			gesture2.GetComponent<Gesture2Controller>().spell = type;
			if(Spell.TypeSpell.SHIELD.Equals(type)){
				gesture2.GetComponent<Gesture2Controller>().nPointsRequested = 1;
			}
			return true;
		}else{		
			return false;
		}

	}

	/// <summary>
	/// The 15 mana is deducted after the switch for every call, whatever the spell. SHIELD reads
	/// target[0], so its list must hold at least one point. Its duration comes from Game.game's
	/// player.
	/// </summary>
	public void SpellCast ( Spell.TypeSpell spell , List<Vector2> target ) {
		switch ( spell ) {
			case Spell.TypeSpell.ROCK :
				GameObject rock = Instantiate( Items.PROJECTILE ) as GameObject;
				rock.GetComponent<RockController>().SetTarget( target );
				break;
			case Spell.TypeSpell.FIREBALL :
				GameObject fireball = Instantiate( Spells.fireball ) as GameObject;
				fireball.GetComponent<FireballController>().SetTarget( target );
				break;
			case Spell.TypeSpell.SHIELD :
				GameObject shield = Instantiate( Spells.shield );
				shield.GetComponent<ShieldKingController>().time = ( (Shield)Game.game.player.GetSpell(spell)).duration;
				shield.GetComponent<ShieldKingController>().isEnemyShield = false;
				shield.GetComponent<ShieldKingController>().target = (Vector3)target[0];
				break;
		}
		statusController.mana -= 15;
	}


}
