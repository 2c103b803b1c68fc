/*
 * Loads the tree decoration and chest prefabs once into static fields.
 */
using UnityEngine;

public class Decoration  {
    public static Object TREE = Resources.Load("Prefab/Decoration/Tree", typeof(GameObject));

    public static Object CHEST = Resources.Load("Prefab/Objects/Chest", typeof(GameObject));
}
