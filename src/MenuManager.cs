/*
 * Lets UI buttons load a scene chosen by name through SceneLoader, or quit the application.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public void LoadLevel(string sceneName)
    {
        // Names that don't parse as a Scene are logged and ignored.
        if (!SceneLoader.Scene.TryParse(sceneName, out SceneLoader.Scene scene))
        {
            Debug.Log("ERROR: Invalid scene name");
            return;
        }

        SceneLoader.Load(scene);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
