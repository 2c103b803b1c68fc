/*
 * Holds a jagged float array pop and a float array fit, both null after construction.
 */
using UnityEngine;

public class BuildingFirebase{
    public float[][] pop;
    public float[] fit;
    public BuildingFirebase()
    {
    }
}
