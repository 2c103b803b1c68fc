[System.Serializable]
public class Block {
	// NOTHING is no real kind: it is the default of every other button's block type.
	public enum Type { NOTHING, block9, block10, block11, block12, block13, stone1, stone2, stone3 }

	public Type type;
	public bool isBuild;
	public bool isRotated;
	public int x;
	public int y;
}
