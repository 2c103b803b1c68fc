using UnityEngine;

namespace Host {
	/// <summary>
	/// The first scene: LoadingController loads the game and goes on to the hub.
	/// </summary>
	public static class SplashScene {
		public static void Build() {
			Make.Add<Camera>("Main Camera");
			Make.Add<LoadingController>("LoadingController");
		}
	}
}
