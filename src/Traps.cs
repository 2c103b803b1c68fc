/*
 * Loads the cannon and chest trap prefabs and pictures, and maps trap types to them.
 */
using UnityEngine;

public class Traps {
    public static GameObject cannon = Resources.Load<GameObject>("Prefab/Traps/Cannon");
    public static Sprite cannon_picture = Resources.Load<Sprite>("Texture/UI/Pictures/cannon_picture");
    public static GameObject CHEST = Resources.Load<GameObject>("Prefab/Objects/Chest");
    public static Sprite CHEST_PICTURE = Resources.Load<Sprite>("Texture/Objects/dark-wood-closed");
    
    /// <summary>
    /// Only CANNON and CHEST have prefabs; any other type returns null, so callers must check
    /// before instantiating.
    /// </summary>
    public static GameObject GetTrap (Trap.TrapType type) {
        switch ( type ) {
            case Trap.TrapType.CANNON : return cannon;
            case Trap.TrapType.CHEST : return CHEST;
        }
        return null;

    }

    /// <summary>
    /// The picture lookup covers the same two types, and any other type returns null.
    /// </summary>
    public static Sprite GetTrapPicture (Trap.TrapType type) {
        switch ( type ) {
            case Trap.TrapType.CANNON : return cannon_picture;
            case Trap.TrapType.CHEST : return CHEST_PICTURE;
        }
        return null;

    }
}
