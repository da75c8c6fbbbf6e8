// Stand-in for Unity's scene management (not Unity's code). With no scene files, loading a scene makes its name
// the active scene's and keeps every object as it is.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            // Unlike Unity, nothing is unloaded or loaded.
            activeScene.name = sceneName;
        }
    }
}
