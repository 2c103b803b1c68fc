using System;
using UnityEngine;

namespace Host {
	/// <summary>
	/// The start: plays the Splash scene, then takes typed commands from stdin until quit.
	/// </summary>
	public static class Program {
		public static void Main() {
			Commands.Boot();
			Engine.LoadScene("Splash");
			// The splash stays up a second, time enough for the load to reach the hub.
			Engine.Run(1);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
				try {
					string output = Commands.Run(line);
					if (output.Length > 0) {
						Console.WriteLine(output);
					}
				} catch (Exception e) {
					// Like the player's console: the error is shown and the game goes on.
					Console.WriteLine(e.GetBaseException());
				}
			}
		}
	}
}
