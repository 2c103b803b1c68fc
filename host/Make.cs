using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// Builds objects the way the scene and prefab assets would: named objects under a parent,
	/// with components, and buttons wired to a handler by name (a persistent call).
	/// </summary>
	public static class Make {
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
			GameObject obj = new GameObject(name);
			if (parent != null) {
				obj.transform.SetParent(parent);
			}
			obj.transform.localPosition = new Vector3(x, y, 0);
			return obj;
		}

		public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component {
			return Obj(name, parent, x, y).AddComponent<T>();
		}

		public static Text Text(string name, Transform parent, string text = "") {
			Text t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		/// <summary>A Button whose click calls target.method(args), as a serialized onClick would.</summary>
		public static Button Button(string name, Transform parent, Component target = null, string method = null, params object[] args) {
			Button button = Add<Button>(name, parent);
			if (target != null) {
				Wire(button.gameObject, target, method, args);
			}
			return button;
		}

		/// <summary>Adds a Toggle, then the handler T, to obj: a change of the toggle calls T.method.</summary>
		public static T Toggle<T>(GameObject obj, string method) where T : Component {
			Toggle toggle = obj.AddComponent<Toggle>();
			T target = obj.AddComponent<T>();
			toggle.onValueChanged.AddListener(Wire(obj, target, method).Invoke);
			return target;
		}

		public static Call Wire(GameObject obj, Component target, string method, params object[] args) {
			Call call = obj.AddComponent<Call>();
			call.target = target;
			call.method = method;
			call.args = args;
			return call;
		}
	}

	/// <summary>
	/// A persistent onClick (or a toggle's onValueChanged) call: the target is a Component, so Instantiate points it at the clone.
	/// </summary>
	public class Call : MonoBehaviour {
		public Component target;
		public string method;
		public object[] args;

		public void Invoke() {
			if (target == null) {
				return;
			}
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType()), null);
			info.Invoke(target, args);
		}
	}
}
