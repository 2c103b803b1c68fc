/// <summary>
/// A line of a scenario's story; the battle bubbles come from DialogsDB.
/// </summary>
[System.Serializable]
public class Dialog {
}
