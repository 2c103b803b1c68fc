/*
 * Holds a jagged bool array pop and a float array fit, both null after construction.
 */
using UnityEngine;

public class BuildingFirebaseBinary{
    public bool[][] pop;
    public float[] fit;
    public BuildingFirebaseBinary()
    {
    }
}
