/*
 * Resolves named physics layers to their indices once, when the class is first used, and relabels
 * object hierarchies with them.
 */
using UnityEngine;

public static class Layers
{
    /// <summary>
    /// NameToLayer returns -1 for any name that is not defined in the project's layer settings.
    /// </summary>
    public static int PLAYER = LayerMask.NameToLayer("Player"),
        ENEMY = LayerMask.NameToLayer("Enemy"),
        ENEMY_BUILDING = LayerMask.NameToLayer("EnemyBuilding"),
        PLAYER_BUILDING = LayerMask.NameToLayer("PlayerBuilding"),
        WEAPON = LayerMask.NameToLayer("Weapon"),
        DIED = LayerMask.NameToLayer("Died"),
        GROUND = LayerMask.NameToLayer("Ground"),
        DEFAULT = LayerMask.NameToLayer("Default"),
        PLAYER_DETECTOR = LayerMask.NameToLayer("PlayerDetector"),
        ENEMY_DETECTOR = LayerMask.NameToLayer("EnemyDetector"),
        DESTROYED_BUILDING = LayerMask.NameToLayer("BuildingDestroyed"),
        PROJECTILE = LayerMask.NameToLayer("Projectile"), 
        SHIELD = LayerMask.NameToLayer("Shield"),
        BUILDING_ENEMY = LayerMask.NameToLayer("BuildingEnemy"),
        BUILDING_PLAYER = LayerMask.NameToLayer("BuildingPlayer"); public static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        // An object already on WEAPON keeps its layer, but its children are still visited.
        if(obj.layer != WEAPON)
        {
            obj.layer = newLayer;
        }

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }

            // A child named Detector always gets PLAYER_DETECTOR, whatever newLayer is, and its
            // own children are left as they are.
            if (child.name.Equals("Detector"))
            {
                child.gameObject.layer = PLAYER_DETECTOR;
                continue;
            }

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
