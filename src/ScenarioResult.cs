/// <summary>
/// Result of one quest stage: its world and stage, the stars earned and whether it was completed.
/// </summary>
[System.Serializable]
public class ScenarioResult {
	public int world;
	public int stage;
	public int stars;
	public bool completed;
}
