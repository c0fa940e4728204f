// Stand-in for Unity's engine (UnityEngine.SceneManagement): loads a scene the start registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
