// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene takes effect once the running handler
// or frame is over (see Engine), and the scene table (host/) builds the named scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>A scene that is not in the build is not loaded: an error is logged and the
        /// current scene stays.</summary>
        public static void LoadScene(string sceneName)
        {
            if (System.Array.IndexOf(Engine.scenes, sceneName) < 0)
                Debug.LogError("scene " + sceneName + " cannot be loaded: it is not in the build (" + string.Join(", ", Engine.scenes) + ")");
            else
                Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
