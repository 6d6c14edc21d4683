// Stands in for the Unity engine: UnityEngine.SceneManagement, loading the scenes the host registered with the Engine.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    /// <summary>
    /// Loads happen at the end of the frame: Single destroys every root object not kept by DontDestroyOnLoad,
    /// then the host's builder for the scene runs. An unknown scene logs Unity's error and loads nothing.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.QueueLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.QueueLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var name = Engine.SceneName(sceneBuildIndex);
            if (name != null) return Engine.QueueLoad(name, mode);
            Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
            return null;
        }
    }
}
