// Stand-in for Unity's scene loading: scenes are builders the host registers in Engine.Scenes.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>At the end of the frame, unloads what is not kept and builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Additive) Engine.Build(sceneName);
            else Engine.LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
