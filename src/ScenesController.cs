/*
 * Static wrappers over Unity's SceneManager: load by name at once or asynchronously, with the
 * operation discarded, or read the active scene's name.
 */
using UnityEngine.SceneManagement;

public static class ScenesController
{
    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public static void LoadSceneAsync(string name)
    {
        SceneManager.LoadSceneAsync(name);
    }

    public static string GetActiveSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
