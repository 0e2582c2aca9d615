// Stand-in for the Unity engine (UnityEngine.SceneManagement): plain stand-in. Scenes are not
// written, so a load brings no objects: it destroys what DontDestroyOnLoad did not keep, makes the
// named scene active and raises sceneLoaded, at the start of the next frame as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public bool IsValid() => name != null;
        public bool isLoaded => name != null;
        public GameObject[] GetRootGameObjects()
        {
            var sceneName = name;
            return Engine.roots.Where(g => !g.destroyed && g.scene.name == sceneName).ToArray();
        }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("", 0);
        static readonly List<(string name, AsyncOperation operation)> pending = new List<(string, AsyncOperation)>();
        static readonly List<string> loadedNames = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static int sceneCount => 1;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        /// <summary>
        /// The mode is ignored in this stub, so every load replaces the scene as Single does; Unity
        /// honours Additive.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { progress = 0f };
            pending.Add((sceneName, operation));
            return operation;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);

        /// <summary>Loads the oldest requested scene whose activation is allowed.</summary>
        internal static void ProcessPendingLoad(Action beforeLoaded = null)
        {
            foreach (var request in pending.ToList())
            {
                if (!request.operation.allowSceneActivation)
                {
                    request.operation.progress = 0.9f;
                    continue;
                }
                pending.Remove(request);
                var old = active;
                Engine.UnloadSceneObjects();
                if (old.name != "") sceneUnloaded?.Invoke(old);
                if (!loadedNames.Contains(request.name)) loadedNames.Add(request.name);
                // The build index here counts scenes in first-load order, not in the build
                // settings' order that Unity uses.
                active = new Scene(request.name, loadedNames.IndexOf(request.name));
                Time.LevelLoaded();
                beforeLoaded?.Invoke();
                Debug.Log("Scene loaded: " + request.name);
                request.operation.Complete();
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
                return;
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            active = new Scene("", 0);
        }
    }
}
