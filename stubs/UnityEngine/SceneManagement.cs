// Stand-in for Unity's scene management (UnityEngine.SceneManagement): loading a scene destroys
// the loaded objects (Additive keeps them) and raises sceneLoaded, so a host can build the new ones.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in Engine.objects) g.isDestroyed = true;
                active = sceneBuildIndex;
            }
            sceneLoaded?.Invoke(new Scene { buildIndex = sceneBuildIndex }, mode);
        }

        // A name the host did not give finds no scene, and the load is refused with null.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = Array.IndexOf(Engine.scenes, sceneName);
            return index < 0 ? null : new AsyncOperation(index, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return new AsyncOperation(sceneBuildIndex, mode);
        }

        internal static void Reset()
        {
            active = 0;
            sceneLoaded = null;
        }
    }
}
