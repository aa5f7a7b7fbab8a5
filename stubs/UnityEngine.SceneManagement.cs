// Stand-in for Unity's scene loading (see UnityEngine.cs).
namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex);

public static class SceneManager
{
    public static System.Action<int> build;

    private static int _activeScene;

    public static Scene GetActiveScene() => new(_activeScene);

    public static void LoadScene(int sceneBuildIndex)
    {
        // Loading happens at once here, destroying every scene object and building the new scene
        // within this call; Unity completes LoadScene on the next frame.
        System.Array.ForEach(Engine.Scene.ToArray(), Object.Destroy);
        _activeScene = sceneBuildIndex;
        build(sceneBuildIndex);
    }
}
