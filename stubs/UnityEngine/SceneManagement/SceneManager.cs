// Stand-in for the Unity engine: scenes in build order, loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists in this stub, while Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene () => Engine.activeScene;

        public static void LoadScene (int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static void LoadScene (string sceneName) => LoadScene (Engine.scenes.FindIndex (s => s.name == sceneName));

        internal static void Loaded (Scene scene) => sceneLoaded?.Invoke (scene, LoadSceneMode.Single);

        internal static void Clear () => sceneLoaded = null;
    }
}
