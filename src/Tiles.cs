/*
 * Loads five tile prefabs and five map background sprites, and selects each by world number. Both
 * lookups cover worlds 1 to 5 and fall back to world 1 for any other number.
 */
using UnityEngine;

public class Tiles {

    public static Object Big1 = Resources.Load("Prefab/Tiles/Big1", typeof(GameObject));
    public static Object Big2 = Resources.Load("Prefab/Tiles/Big2", typeof(GameObject));
    public static Object Big3 = Resources.Load("Prefab/Tiles/Big3", typeof(GameObject));
    public static Object Big4 = Resources.Load("Prefab/Tiles/Big4", typeof(GameObject));
    public static Object Big5 = Resources.Load("Prefab/Tiles/Big5", typeof(GameObject));

    /// <summary>
    /// Example: world 3 returns Big3, while 0 or 6 returns Big1.
    /// </summary>
    public static Object GetTile(int world){
        switch(world){
            case 1: return Big1;
            case 2: return Big2;
            case 3: return Big3;
            case 4: return Big4;
            case 5: return Big5;
        }
        return Big1;
    }

    /// <summary>
    /// Map pictures are separate sprites from the tile prefabs above, but use the same world
    /// numbering.
    /// </summary>
    public static Sprite Map1 = Resources.Load<Sprite>("Texture/Maps/bg_1");
    public static Sprite Map2 = Resources.Load<Sprite>("Texture/Maps/bg_2");
    public static Sprite Map3 = Resources.Load<Sprite>("Texture/Maps/bg_3");
    public static Sprite Map4 = Resources.Load<Sprite>("Texture/Maps/bg_4");
    public static Sprite Map5 = Resources.Load<Sprite>("Texture/Maps/bg_5");

    /// <summary>
    /// Same mapping as GetTile; an out-of-range world shows Map1.
    /// </summary>
    public static Sprite GetPictureMap(int world){
        switch(world){
            case 1: return Map1;
            case 2: return Map2;
            case 3: return Map3;
            case 4: return Map4;
            case 5: return Map5;
        }
        return Map1;
    }
}
