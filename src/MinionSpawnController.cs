using UnityEngine;

/// <summary>
/// Has no behaviour; the status controller reference is only kept for the Inspector.
/// </summary>
public class MinionSpawnController : MonoBehaviour {

	public PlayerStatusController statusController;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

}
