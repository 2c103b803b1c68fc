// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement) and AsyncOperation.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;

        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Additive }

    public static class SceneManager
    {
        // Both take effect in the next frame's scene step; an additive load waits for allowSceneActivation.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.asyncLoads.Add(op);
            return op;
        }
    }
}
