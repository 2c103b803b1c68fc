/*
 * Loads spell prefabs and UI sprites, and maps spell types to their picture and gesture sprites.
 * FIREBALL, ROCK and SHIELD have pictures; only FIREBALL and ROCK have gesture sprites.
 */
using UnityEngine;

public class Spells {

    /// <summary>
    /// SpellCastingController instantiates this prefab and expects a FireballController on it.
    /// </summary>
    public static Object fireball = Resources.Load("Prefab/Spells/Fireball/Fireball", typeof(GameObject));
    /// <summary>
    /// The shield prefab must carry the ShieldKingController that SpellCastingController
    /// configures.
    /// </summary>
    public static GameObject shield = Resources.Load<GameObject>("Prefab/Spells/Shield");
    public static Sprite shield_picture = Resources.Load<Sprite>("Texture/Spells/Shield/bubble-128px");
    public static Sprite rock_picture = Resources.Load<Sprite>("Texture/Spells/Rock/rock");
    public static Sprite fireball_picture = Resources.Load<Sprite>("Texture/Spells/Fireball/Big/fireball_1");
    public static Sprite rock_gesture = Resources.Load<Sprite>("Texture/Spells/Rock/rock_gesture");
    public static Sprite fireball_gesture = Resources.Load<Sprite>("Texture/Spells/Fireball/fireball_gesture");

    /// <summary>
    /// Any type other than the three listed, such as NOTHING, returns null.
    /// </summary>
    public static Sprite GetPicture(Spell.TypeSpell type){
        switch(type){
            case Spell.TypeSpell.FIREBALL : return fireball_picture;
            case Spell.TypeSpell.ROCK : return rock_picture;
            case Spell.TypeSpell.SHIELD : return shield_picture;
        }
        return null;
    }
    /// <summary>
    /// SHIELD and any other type outside FIREBALL and ROCK return null, so callers must handle a
    /// missing gesture image.
    /// </summary>
    public static Sprite GetPictureGesture(Spell.TypeSpell type){
        switch(type){
            case Spell.TypeSpell.FIREBALL : return fireball_gesture;
            case Spell.TypeSpell.ROCK : return rock_gesture;
        }
        return null;
    }
}
