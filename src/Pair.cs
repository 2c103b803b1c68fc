/// <summary>
/// Mutable pairing of a string key with an integer value.
/// </summary>
public class Pair {
	public int value;
	public string key;
	public Pair(string key, int value){
		this.value = value;
		this.key = key;
	}

}
