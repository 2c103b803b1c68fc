/*
 * Serializable data for a kingdom: its guardians, blocks and traps, the player position, and a
 * distance level. Helper methods count items by type and derive range and upgrade cost from that
 * level.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class Guardian {
	public bool isBuild;
	public int x;
	public int y;
	public Entity.Type minion;
}

[System.Serializable]
public class Kingdom {
	//info
	public string name;
	public int distance;
	public int world;
	//units
	public List<Guardian> guardians;
	//blocks
	public List<Block> blocks;
	//traps
	public List<TrapBuilding> traps;
	//player position
	public int playerX;
	public int playerY;

	public int GetAmount(Trap.TrapType type) {
		int number = 0;
		foreach (TrapBuilding t in traps) {
			if (t.type.Equals (type)) {
				number++;
			}
		}
		return number;
	}

	public int GetAmount(Block.Type type) {
		int number = 0;
		foreach (Block b in blocks) {
			if (b.type.Equals (type)) {
				number++;
			}
		}
		return number;
	}

	public int GetAmount(Entity.Type type) {
		int number = 0;
		foreach (Guardian g in guardians) {
			if (g.minion.Equals (type)) {
				number++;
			}
		}
		return number;
	}

	/// <summary>
	/// Example: distance 0 gives 25, distance 3 gives 40.
	/// </summary>
	public float GetDistance() {
		return distance * 5 + 25;
	}

	/// <summary>
	/// Example: distance 2 costs 1500.
	/// </summary>
	public int GetCostUpdateDistance() {
		return (distance + 1) * 500;
	}

}
