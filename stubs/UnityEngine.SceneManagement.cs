// Stand-in for Unity's SceneManagement: loads take effect at the end of the frame (see Engine), where
// the start's scene method builds the scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var load = new AsyncOperation();
            Engine.RequestLoad(sceneBuildIndex, load);
            return load;
        }
    }
}
