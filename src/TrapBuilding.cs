/*
 * Serializable record of one trap placement: its grid position, type, build state, level and a
 * timestamp.
 */
using UnityEngine;

[System.Serializable]
public class TrapBuilding {

    public int x;

    public int y;

    public Trap.TrapType type;

    public bool isBuild;

    public long date;
    public int level;
    public TrapBuilding() { }
}
