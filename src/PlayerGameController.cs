/*
 * Tracks mana and per-spell charge timers for a player during a match. The constructor sets up one
 * timer per spell, starting at zero. The per-frame methods advance mana and timers by
 * Time.deltaTime, and UseSpell resets a timer. IsAnySpellCharged reports the first spell whose
 * timer has reached that spell's timeSpawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerGameController {
    /// <summary>
    /// Holds a spell type and the seconds it has charged since it was last used.
    /// </summary>
    public class Pair{
        public Pair(Spell.TypeSpell key, float value){
			this.value = value;
			this.key = key;
		}

        public float value;
        public Spell.TypeSpell key;
    }

    public float MAX_MANA;

    /// <summary>
    /// Starts at the float default of 0 and only grows through RechargeMana.
    /// </summary>
    public float mana;

    public Player player;

    public List<Pair> spellsTime;

    /// <summary>
    /// Every spell starts at 0, so none is charged until its timeSpawn has passed. A null spell
    /// list leaves spellsTime empty.
    /// </summary>
    public PlayerGameController (Player player) {
		this.player = player;
		this.spellsTime = new List<Pair>();
        this.MAX_MANA = player.GetMana();
		if(player.spells != null){
			foreach(Spell.TypeSpell spell in player.spells){
				spellsTime.Add(new Pair(spell,0));
			}
		}
    }

    /// <summary>
    /// Adds regeneration scaled by frame time, then clamps. Example: regen 8 at deltaTime 0.5 adds
    /// 4, so 98 of 100 becomes 100, not 102.
    /// </summary>
    public void RechargeMana() {
        mana += player.GetManaRegeneration() * Time.deltaTime;
		if(mana > MAX_MANA){
			mana = MAX_MANA;
		}
    }

    /// <summary>
    /// Clamps each timer to exactly timeSpawn. The timer stops growing, and the &gt;= test in
    /// IsAnySpellCharged still succeeds.
    /// </summary>
    public void RechargeSpells () {
        foreach(Pair spell in spellsTime){
			spell.value += Time.deltaTime;
			if(spell.value > player.GetSpell(spell.key).timeSpawn){
				spell.value = player.GetSpell(spell.key).timeSpawn;
			}
		}
    }

    /// <summary>
    /// Resets every pair with the given key, so duplicate entries are all cleared.
    /// </summary>
    public void UseSpell (Spell.TypeSpell type) {
        foreach(Pair spell in spellsTime){
			if(spell.key == type){
				spell.value = 0;
			}
		}
    }

    /// <summary>
    /// Returns the first charged spell in list order, so an earlier spell shadows later charged
    /// ones. It returns NOTHING when none is ready.
    /// </summary>
    public Spell.TypeSpell IsAnySpellCharged () {
        foreach(Pair spell in spellsTime){
			if(spell.value >= player.GetSpell(spell.key).timeSpawn){
				return spell.key;
			}
		}
        return Spell.TypeSpell.NOTHING;
    }

}
