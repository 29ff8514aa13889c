// Stand-in for the Unity engine, written from the scripts' calls: scenes are the host's list, in
// build order. Unity itself is not rebuilt here.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Queued: the scene loads at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Host.Scenes.FindIndex(s => s.name == sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.activeScene, name = Host.Scenes[Host.activeScene].name };
        }
    }
}
