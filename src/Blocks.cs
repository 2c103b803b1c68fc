/*
 * Loads ground, background, wood and stone block prefabs into static fields when the class is
 * initialized, and maps block types to the building prefabs. Callers read the ground and
 * background fields directly. Construction code goes through GetBlock with a Block.Type.
 */
using UnityEngine;

public class Blocks {

    /// <summary>
    /// Ground pieces are typed as Object because the non-generic Resources.Load is used, so callers
    /// need a cast or an Instantiate overload that takes an Object.
    /// </summary>
    public static Object Dirt = Resources.Load("Prefab/Blocks/Dirt",typeof(GameObject));
    public static Object GrassDirt = Resources.Load("Prefab/Blocks/GrassDirt",typeof(GameObject));
    public static Object GrassDirtRight = Resources.Load("Prefab/Blocks/GrassDirtRight",typeof(GameObject));
    public static Object GrassDirtLeft = Resources.Load("Prefab/Blocks/GrassDirtLeft",typeof(GameObject));
    public static Object DirtLeftDown = Resources.Load("Prefab/Blocks/DirtLeftDown",typeof(GameObject));
    public static Object DirtRightDown = Resources.Load("Prefab/Blocks/DirtRightDown",typeof(GameObject));

    /// <summary>
    /// Background variants of the dirt pieces, loaded from paths beside the ground ones.
    /// </summary>
    public static Object BackgroundDirt = Resources.Load("Prefab/Blocks/BackgroundDirt", typeof(GameObject));
    public static Object BackgroundDirtRight = Resources.Load("Prefab/Blocks/BackgroundDirtRight", typeof(GameObject));
    public static Object BackgroundDirtLeft = Resources.Load("Prefab/Blocks/BackgroundDirtLeft", typeof(GameObject));

    /// <summary>
    /// Wood building blocks use the generic loader, so they are already typed as GameObject.
    /// </summary>
    public static GameObject block9 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/wood/block9");
    public static GameObject block10 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/wood/block10");
    public static GameObject block11 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/wood/block11");
    public static GameObject block12 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/wood/block12");
    public static GameObject block13 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/wood/block13");

    
    public static GameObject stone1 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/stone/stone1");
    public static GameObject stone2 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/stone/stone2");
    public static GameObject stone3 = Resources.Load<GameObject>("Prefab/Blocks/buildings/auto-generated/stone/stone3");
    
    /// <summary>
    /// Only block9, block12, block13 and the three stone types are mapped. Every other type,
    /// including block10 and block11, falls through to null, so callers must check before
    /// instantiating.
    /// </summary>
    public static GameObject GetBlock(Block.Type type){
        switch(type){
            case Block.Type.block9: return block9;
            case Block.Type.block12: return block12;
            case Block.Type.block13: return block13;
            case Block.Type.stone1: return stone1;
            case Block.Type.stone2: return stone2;
            case Block.Type.stone3: return stone3;
        }
        return null;
    }

}
