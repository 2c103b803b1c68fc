/*
 * Loads minion prefabs, portrait sprites and a sprite sheet, and maps Entity.Type values to them.
 * GetPrefab and getPicture are plain switches. GetSpriteBody resolves a fixed sprite name through
 * getSprite, which searches the loaded sheet. Any type outside the five minion kinds yields null
 * from all three lookups.
 */
using UnityEngine;

public class Minions {
    
    /// <summary>
    /// The ARCHER type is backed by the Peasant prefab, as GetPrefab shows.
    /// </summary>
    public static Object archer = Resources.Load("Prefab/Minions/Peasant", typeof(GameObject));
    public static Object soldier = Resources.Load("Prefab/Minions/Soldier", typeof(GameObject));
    public static Object knight = Resources.Load("Prefab/Minions/Knight", typeof(GameObject));
    public static Object rogue = Resources.Load("Prefab/Minions/Rogue", typeof(GameObject));
    public static Object priest = Resources.Load("Prefab/Minions/Priest", typeof(GameObject));

    /// <summary>
    /// LoadAll returns every sprite sliced from this sheet; getSprite searches this array by name.
    /// </summary>
    public static Sprite [] sprites = Resources.LoadAll<Sprite>("Sprite/miniature-army1024x768");
    public static Object orangeBodyArcher =  Resources.Load("Sprite/peasant-body-orange", typeof(Sprite));

    public static Sprite archer_picture = Resources.Load<Sprite>("Texture/UI/Pictures/archer_picture");
    public static Sprite soldier_picture = Resources.Load<Sprite>("Texture/UI/Pictures/soldier_picture");
    public static Sprite rogue_picture = Resources.Load<Sprite>("Texture/UI/Pictures/rogue_picture");
    public static Sprite priest_picture = Resources.Load<Sprite>("Texture/UI/Pictures/priest_picture");
    public static Sprite knight_picture = Resources.Load<Sprite>("Texture/UI/Pictures/knight_picture");

    /// <summary>
    /// Returns null for any type other than the five minion kinds, so instantiating the result
    /// needs a null check.
    /// </summary>
    public static Object GetPrefab(Entity.Type type){
        switch(type){
            case Entity.Type.SOLDIER : return soldier;
            case Entity.Type.ARCHER : return archer;
            case Entity.Type.KNIGHT : return knight;
            case Entity.Type.ROGUE : return rogue;
            case Entity.Type.PRIEST : return priest;
        }
        return null;

    }

    /// <summary>
    /// Portrait lookup in the same five cases; other types get null.
    /// </summary>
    public static Sprite getPicture(Entity.Type type){
        switch(type){
            case Entity.Type.SOLDIER : return soldier_picture;
            case Entity.Type.ARCHER : return archer_picture;
            case Entity.Type.KNIGHT : return knight_picture;
            case Entity.Type.ROGUE : return rogue_picture;
            case Entity.Type.PRIEST : return priest_picture;
        }
        return null;
    }

    /// <summary>
    /// Linear search by exact, case-sensitive name. It returns the first sprite with that name, or
    /// null if none matches.
    /// </summary>
    public static Sprite getSprite(string name){
        foreach(Sprite sprite in sprites){
            if(sprite.name.Equals(name)) return sprite;
        }
        return null;
    }

    /// <summary>
    /// Each minion uses the blue body sprite. The archer again maps to the peasant art, and the
    /// rogue maps to the thief art.
    /// </summary>
    public static Sprite GetSpriteBody(Entity.Type type){
        switch(type){
            case Entity.Type.SOLDIER : return getSprite("soldier-body-blue");
            case Entity.Type.ARCHER : return getSprite("peasant-body-blue");
            case Entity.Type.KNIGHT : return getSprite("knight-body-blue");
            case Entity.Type.ROGUE : return getSprite("thief-body-blue");
            case Entity.Type.PRIEST : return getSprite("priest-body-blue");
        }
        return null;
    }



}
