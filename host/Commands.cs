using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The player's input as typed commands; each returns what it prints, with the Debug.Log lines
	/// written while it ran.
	/// </summary>
	public static class Commands {
		const string Usage = "commands: scene NAME | click NAME [N] | press X Y | move X Y | release | key NAME | wheel Y | wait SECONDS | show | quit";
		static bool registered;

		/// <summary>
		/// Registers prefabs and scenes once, then clears the engine.
		/// </summary>
		public static void Boot() {
			if (!registered) {
				LayerMatrix();
				Prefabs.Register();
				Scenes.Register();
				registered = true;
			}
			Engine.Reset();
		}

		/// <summary>
		/// The project settings' layer collision matrix: a detector sees only units and buildings,
		/// weapons meet neither each other nor the dead, a coin meets neither another coin nor the
		/// chest or body that dropped it, units do not stand on each other.
		/// </summary>
		static void LayerMatrix() {
			foreach (string detector in new[] { "PlayerDetector", "EnemyDetector" }) {
				foreach (string other in new[] { "Default", "Weapon", "Died", "Ground", "PlayerDetector", "EnemyDetector", "BuildingDestroyed", "Projectile", "Shield", "Gold" }) {
					Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(detector), LayerMask.NameToLayer(other));
				}
			}
			Physics2D.IgnoreLayerCollision(Layers.WEAPON, Layers.WEAPON);
			Physics2D.IgnoreLayerCollision(Layers.WEAPON, Layers.DIED);
			foreach (string other in new[] { "Gold", "PlayerBuilding", "EnemyBuilding", "Died" }) {
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Gold"), LayerMask.NameToLayer(other));
			}
			// A unit's body meets no other unit, guardian, king, trap or corpse: the engine keeps their
			// boxes side by side, and with no sideways contacts here they would only stack.
			foreach (int unit in new[] { Layers.PLAYER, Layers.ENEMY }) {
				foreach (int other in new[] { Layers.PLAYER, Layers.ENEMY, Layers.PLAYER_BUILDING, Layers.ENEMY_BUILDING, Layers.DIED }) {
					Physics2D.IgnoreLayerCollision(unit, other);
				}
			}
		}

		public static string Run(string line) {
			StringBuilder output = new StringBuilder();
			Action<string> log = Engine.Log;
			Engine.Log = s => output.AppendLine(s);
			try {
				Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output);
			} finally {
				Engine.Log = log;
			}
			return output.ToString().TrimEnd();
		}

		static void Do(string[] w, StringBuilder output) {
			float x = 0, y = 0;
			KeyCode key;
			bool point = w.Length == 3 && Number(w[1], out x) && Number(w[2], out y);
			switch (w.Length == 0 ? "" : w[0]) {
				case "":
					break;
				case "scene" when w.Length == 2:
					Engine.LoadScene(w[1]);
					break;
				case "click" when w.Length > 1:
					Click(string.Join(" ", w, 1, w.Length - 1), output);
					break;
				case "press" when point:
					// A press is seen by the GUI buttons too, in GUI coordinates (y down).
					Vector3 screen = Engine.WorldToScreen(new Vector3(x, y, 0));
					Engine.PointerDown(screen);
					Engine.ClickGui(new Vector2(screen.x, Engine.ScreenHeight - screen.y));
					Engine.Frame();
					break;
				case "move" when point:
					Engine.PointerMove(Engine.WorldToScreen(new Vector3(x, y, 0)));
					Engine.Frame();
					break;
				case "release":
					Engine.PointerUp();
					Engine.Frame();
					break;
				case "key" when w.Length == 2 && Enum.TryParse(w[1], true, out key):
					Engine.Key(key);
					Engine.Frame();
					break;
				case "wheel" when w.Length == 2 && Number(w[1], out y):
					Engine.Scroll(y);
					Engine.Frame();
					break;
				case "wait" when w.Length == 2 && Number(w[1], out x):
					Engine.Run(x);
					break;
				case "show":
					Show(output);
					break;
				case "quit":
					Engine.QuitRequested = true;
					break;
				default:
					output.AppendLine(Usage);
					break;
			}
		}

		static bool Number(string s, out float f) {
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
		}

		/// <summary>
		/// Presses the Nth (from 1) active Button or Toggle of that name, as its onClick would: a
		/// Button's listeners and persistent calls, or a Toggle flipped, which runs its calls. Then a frame.
		/// </summary>
		static void Click(string name, StringBuilder output) {
			int n = 1;
			List<GameObject> found = Widgets(name);
			int space = name.LastIndexOf(' ');
			if (found.Count == 0 && space > 0 && int.TryParse(name.Substring(space + 1), out n)) {
				name = name.Substring(0, space);
				found = Widgets(name);
			}
			if (n < 1 || n > found.Count) {
				output.AppendLine("no active button " + name);
				return;
			}
			GameObject obj = found[n - 1];
			Button button = obj.GetComponent<Button>();
			Toggle toggle = obj.GetComponent<Toggle>();
			if (button != null ? !button.enabled || !button.interactable : !toggle.enabled || !toggle.interactable) {
				output.AppendLine(name + " is not interactable");
				return;
			}
			Engine.Invoke(() => {
				if (button != null) {
					button.onClick.Invoke();
					foreach (Call call in obj.GetComponents<Call>()) {
						call.Invoke();
					}
				} else {
					toggle.isOn = !toggle.isOn;
				}
			});
			Engine.Frame();
		}

		static List<GameObject> Widgets(string name) {
			return Engine.SceneObjects.Where(g => g.name == name && g.activeInHierarchy && (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null)).ToList();
		}

		/// <summary>
		/// The screen: the scene, the active texts and toggles by object name, what OnGUI drew, the
		/// active bars.
		/// </summary>
		static void Show(StringBuilder output) {
			List<GameObject> shown = Engine.SceneObjects.Where(g => g.activeInHierarchy).ToList();
			output.AppendLine("[" + Engine.ActiveScene + "]");
			foreach (GameObject g in shown) {
				foreach (Text text in g.GetComponents<Text>()) {
					if (text.enabled && text.text != "") {
						output.AppendLine(g.name + ": " + text.text);
					}
				}
				Toggle toggle = g.GetComponent<Toggle>();
				if (toggle != null) {
					output.AppendLine(g.name + ": " + (toggle.isOn ? "[x]" : "[ ]"));
				}
			}
			foreach (string label in Engine.GuiLabels) {
				output.AppendLine(label);
			}
			foreach (GameObject g in shown) {
				foreach (UIProgressBar bar in g.GetComponents<UIProgressBar>()) {
					int filled = (int)Math.Round(Math.Clamp(bar.fillAmount, 0, 1) * 20);
					output.AppendLine(g.name + ": [" + new string('#', filled) + new string('.', 20 - filled) + "] " + bar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
				}
			}
		}
	}
}
