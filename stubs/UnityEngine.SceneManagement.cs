// Stand-in for Unity's scene loading: the start registers each scene's builder by name.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> builders = new();

    public static void LoadScene(string name)
    {
        Object.scene.Clear();
        builders[name]();
    }
}
