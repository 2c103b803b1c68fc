/*
 * Stores per-type integer values for guardians, blocks and traps, and looks them up by type. Each
 * list holds small type/value pairs, and an overloaded GetValue searches the matching list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionsLevels {

    public List<MinionsValue> guardians;
    public List<BlockValue> blocks;
    public List<TrapValue> traps;
    /// <summary>
    /// Pairs a trap type with its value; the pair classes differ only in the enum they hold.
    /// </summary>
    public class TrapValue {
        public Trap.TrapType type;
        public int value;
        public TrapValue(Trap.TrapType type, int value){
            this.value = value;
            this.type = type;
        }
    }
    public class BlockValue {
        public Block.Type type;
        public int value;
        public BlockValue(Block.Type type, int value){
            this.value = value;
            this.type = type;
        }
    }
    public class MinionsValue {
        public Entity.Type type;
        public int value;
        public MinionsValue(Entity.Type type, int value){
            this.value = value;
            this.type = type;
        }
    }

    /// <summary>
    /// Scans the list in order and returns the first match, so a duplicate type later in the list
    /// is never read. The return is -1 when nothing matches. The traps list must be assigned first,
    /// or the foreach throws.
    /// </summary>
    public int GetValue(Trap.TrapType key){
        foreach(TrapValue value in traps){
            if(value.type.Equals(key)){
                return value.value;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same linear search over guardians; it returns -1 for an absent type.
    /// </summary>
    public int GetValue(Entity.Type key){
        foreach(MinionsValue value in guardians){
            if(value.type.Equals(key)){
                return value.value;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same linear search over blocks; it returns -1 for an absent type.
    /// </summary>
    public int GetValue(Block.Type key){
        foreach(BlockValue value in blocks){
            if(value.type.Equals(key)){
                return value.value;
            }
        }
        return -1;
    }

}
