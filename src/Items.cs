/*
 * Loads the arrow, gold, generic projectile and cannonball prefabs once into static Object fields,
 * for callers to instantiate.
 */
using UnityEngine;

public class Items {
    public static Object Arrow = Resources.Load("Prefab/Objects/Arrow", typeof(GameObject));
    public static Object GOLD = Resources.Load("Prefab/Objects/Gold", typeof(GameObject));

    /// <summary>
    /// SpellCastingController instantiates this prefab for the ROCK spell and expects a
    /// RockController on it.
    /// </summary>
    public static Object PROJECTILE = Resources.Load("Prefab/Projectile/Projectile1", typeof(GameObject));

    public static Object CANNONBALL = Resources.Load("Prefab/Projectile/Cannonball", typeof(GameObject));
}
