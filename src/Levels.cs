/*
 * Maps levels 1 to 10 to fixed amounts, from 50 up to 3000, through a lookup table.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levels
{

    private static Dictionary<int, float> map = new Dictionary<int, float>()
    {
        {1, 50},
        {2, 100},
        {3, 200},
        {4, 400},
        {5, 600},
        {6, 800},
        {7, 1000},
        {8, 1400},
        {9, 1800},
        {10, 3000},
    };

    public static float GetExpForLevel(int level)
    {
        float value;
        if (map.TryGetValue(level, out value))
        {
            return value;
        }
        // Any level outside 1 to 10, such as 0 or 11, gives -1.
        return -1;
    }


}
