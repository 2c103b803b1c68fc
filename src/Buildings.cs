/*
 * Loads the tower building prefab once, from the Tower2 resource path.
 */
using UnityEngine;

public class Buildings {


    public static Object TOWER = Resources.Load("Prefab/Buildings/Tower2", typeof(GameObject));
}
