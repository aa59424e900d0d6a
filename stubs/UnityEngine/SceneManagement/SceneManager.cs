// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): a load requested by game code runs at the end of the frame via EngineHost.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
    }
}
