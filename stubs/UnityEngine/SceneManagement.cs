// Stand-in for UnityEngine.SceneManagement (the engine is not available here): one active scene, named by Host.NewScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Host.sceneName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
