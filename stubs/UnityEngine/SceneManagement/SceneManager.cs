// Stand-in for Unity's SceneManager and Scene (UnityEngine.SceneManagement): a load requested by game code runs at the end of the frame via EngineHost.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Scene active = new Scene(0);
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => active;
    }

    public struct Scene
    {
        public Scene(int buildIndex) { this.buildIndex = buildIndex; }
        public int buildIndex { get; }
        public string name => "Scene" + buildIndex;
    }
}
