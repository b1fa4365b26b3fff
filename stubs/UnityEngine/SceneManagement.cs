// A plain stand-in of Unity's scene manager (not Unity's code). The host registers how each scene
// is built, as Unity's build settings hold the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Scene active;
        private static string pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string name, Action build) => scenes[name] = build;
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, wakes its active
        /// objects and raises sceneLoaded.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // This loads before the call returns, whereas Unity's LoadScene finishes loading on
            // the next frame.
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject gameObject in GameObject.all.ToArray())
                if (!gameObject.destroyed && gameObject.transform.parent == null && !gameObject.kept)
                    Object.Destroy(gameObject);
            EngineHost.Show("Scene: " + sceneName);
            active = new Scene { name = sceneName };
            List<GameObject> before = GameObject.all.ToList();
            EngineHost.Loading = true;
            try
            {
                build();
            }
            finally
            {
                EngineHost.Loading = false;
            }
            foreach (GameObject gameObject in GameObject.all.Except(before).ToList())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components.ToArray())
                        EngineHost.Activate(component);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        /// <summary>Loads the scene on the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation();
        }

        internal static void LoadPending()
        {
            string name = pending;
            pending = null;
            if (name != null)
                LoadScene(name);
        }

        internal static void Reset()
        {
            scenes.Clear();
            sceneLoaded = null;
            active = default(Scene);
            pending = null;
        }
    }
}
