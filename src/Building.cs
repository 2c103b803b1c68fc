/// <summary>
/// A block of a kingdom; stone is heavier and tougher than wood.
/// </summary>
public class Building : Entity {

	public enum MaterialType { WOOD, ROCK }

	public float mass;

	public Building() : this (MaterialType.WOOD) {
	}

	public Building(MaterialType material) : base (Type.BUILDING, material == MaterialType.ROCK ? 120 : 60, material == MaterialType.ROCK ? 2 : 0, 0, 0) {
		mass = material == MaterialType.ROCK ? 8 : 3;
	}
}
