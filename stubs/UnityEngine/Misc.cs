// Stand-in for the Unity engine: time, input, screen, camera, resources, rendering and audio keepers, logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime * Engine.timeScale;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static Vector2 mouseScrollDelta => new Vector2(0, Engine.scroll);
        public static bool mousePresent => true;
        public static int touchCount => 0;

        /// <summary>
        /// The button argument is ignored: every button reads the same host state, unlike Unity,
        /// which tracks each mouse button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Engine.down;
        public static bool GetMouseButtonUp(int button) => Engine.up;
        public static bool GetMouseButton(int button) => Engine.held;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static Touch GetTouch(int index) => default;
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;
        public static int height => Engine.ScreenHeight;
    }

    public enum SystemLanguage { English, Spanish }

    public enum RuntimePlatform { }

    public static class Application
    {
        // The machine's language setting (LANG, the current culture): es is Spanish, anything else English.
        public static SystemLanguage systemLanguage =>
            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English;

        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
        public static void LogWarningFormat(string format, params object[] args) { Engine.Log(string.Format(format, args)); }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { Engine.GuiLabels.Add("label: " + text); }

        public static bool Button(Rect position, Texture image)
        {
            Engine.GuiLabels.Add("button: " + image?.name);
            return Engine.guiClick is Vector2 p && position.Contains(p);
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "Player", "Enemy", "EnemyBuilding", "PlayerBuilding", "Weapon", "Died", "Ground",
            "PlayerDetector", "EnemyDetector", "BuildingDestroyed", "Projectile", "Shield", "BuildingEnemy", "BuildingPlayer", "Gold" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public bool orthographic => true;
        public float nearClipPlane => 0.3f;

        /// <summary>
        /// Any enabled camera on an active object counts here; Unity picks only a camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main =>
            Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        float Unit => Engine.ScreenHeight / 2f / orthographicSize;

        /// <summary>
        /// Camera rotation is ignored here, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Engine.ScreenWidth / 2f) / Unit, c.y + (p.y - Engine.ScreenHeight / 2f) / Unit, c.z + p.z);
        }

        internal Vector3 WorldToScreen(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) * Unit + Engine.ScreenWidth / 2f, (w.y - c.y) * Unit + Engine.ScreenHeight / 2f, w.z - c.z);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports a fixed one-unit box here; Unity's bounds follow the sprite's
        /// image.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Texture : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip is one second long here.
        /// </summary>
        public float length => 1;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        // Prefabs come from the host; text from the output's Resources folder; the rest are blank placeholders.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Engine.prefabs.TryGetValue(path, out var asset)) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            Object o;
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(TextAsset))
            {
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").OrderBy(f => f).FirstOrDefault() : null;
                if (file == null) return null;
                o = new TextAsset { text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
            }
            else if (systemTypeInstance == typeof(Sprite)) o = new Sprite();
            else if (systemTypeInstance == typeof(AudioClip)) o = new AudioClip();
            else if (systemTypeInstance == typeof(Texture)) o = new Texture();
            else return null;
            o.name = name;
            return o;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// At most one asset, at exactly this path, comes back here; Unity loads every matching
        /// asset in the folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var o = Load<T>(path);
            return o == null ? new T[0] : new[] { o };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] points = new Vector3[0];

        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) => points[index];
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// Never matches a state here.
        /// </summary>
        public bool IsName(string name) => false;
    }

    public class Animator : Behaviour
    {
        // Keeps its parameters; no animation plays.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public float time { get; set; }

        /// <summary>
        /// Plays nothing here.
        /// </summary>
        public void Play() { }
    }
}
