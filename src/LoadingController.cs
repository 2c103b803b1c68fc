using Firebase.Auth;
using UnityEngine;

/// <summary>
/// Splash scene: sets the language, loads the unit definitions and the signed-in user's game (or
/// makes and saves a new one) and then goes to the hub.
/// </summary>
public class LoadingController : MonoBehaviour, FirebaseUsersManager.OnLoadListener, FirebaseEntityManager.OnLoadListener {

	public static bool TEST = false;
	public static string DATABASE = "game";
	public static string TEST_USER = "test-user";

	private bool loaded;

	void Start () {
		Game.Language = LanguageUtils.Load ();
		FirebaseEntityManager.GetInstance ().LoadMinions (this);
		FirebaseUsersManager.GetInstance ().LoadData (this);
	}

	void Update () {
		// The scene changes here, on the main loop, not inside the load callback.
		if (loaded) {
			loaded = false;
			ScenesManager.GoToBuild ();
		}
	}

	public void OnLoad (bool success) {
		// Nothing stored for this user: a new game is made and saved.
		if (!success) {
			Game.game = new Game ();
			Game.game.userIdGooglePlay = TEST ? TEST_USER : FirebaseAuth.DefaultInstance.CurrentUser.UserId;
			Game.SaveGame ();
		}
		loaded = true;
	}

	// The definitions read from the database replace the catalogue; the start does not wait for them.
	void FirebaseEntityManager.OnLoadListener.OnLoad (bool success) {
	}
}
