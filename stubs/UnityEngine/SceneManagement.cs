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
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
