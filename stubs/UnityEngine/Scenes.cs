// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. Scenes are the host's registered builders; loads happen at the
// start of the next frame; an unknown name or index throws ArgumentException at once.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Before any load: name "" and build index -1.
        public static Scene GetActiveScene() => new Scene
        {
            name = Life.activeScene >= 0 ? Life.scenes[Life.activeScene].name : "",
            buildIndex = Life.activeScene
        };

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Life.QueueLoad(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Life.QueueLoad(Life.SceneIndex(sceneName));

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
    }
}
