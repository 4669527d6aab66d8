// Stand-in for the Unity engine's scene manager (not Unity's code); the scenes are the host's (Host.scenes).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Host.pending = Host.scenes.FindIndex(s => s.name == sceneName);

        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.active].name, buildIndex = Host.active };
    }
}
