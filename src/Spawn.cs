/// <summary>
/// A unit to spawn and the bounty it drops.
/// </summary>
public class Spawn {
	public Entity entity;
	public Bounty bounty;
}
