/*
 * Loads five sky background sprites and picks one by world number.
 */
using UnityEngine;

public class Sky {

    public static Sprite Big1 = Resources.Load<Sprite>("Texture/Background/sky_down");
    public static Sprite Big2 = Resources.Load<Sprite>("Texture/Background/sky_night");
    public static Sprite Big3 = Resources.Load<Sprite>("Texture/Background/sky_3");
    public static Sprite Big4 = Resources.Load<Sprite>("Texture/Background/sky_4");
    public static Sprite Big5 = Resources.Load<Sprite>("Texture/Background/sky_5");

    /// <summary>
    /// Worlds 1 to 5 map to their own sky; any other number, including 0 or negatives, falls back
    /// to Big1.
    /// </summary>
    public static Sprite GetSky(int world){
        switch(world){
            case 1: return Big1;
            case 2: return Big2;
            case 3: return Big3;
            case 4: return Big4;
            case 5: return Big5;
        }
        return Big1;
    }
}
