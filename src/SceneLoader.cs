using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneLoader
{
    public enum Scene
    {
        MenuScene,
        MainScene,
        HowToPlayScene,
        LoadingScreen
    }

    private static Action onLoaderCallback;

    public static void Load(Scene scene)
    {
        // Set the load callback action to load the target scene
        onLoaderCallback = delegate
        {
            // Each scene in the build must be named exactly like its enum member, because ToString
            // gives that name.
            SceneManager.LoadScene(scene.ToString());
        };

        // Load the loading screen directly
        SceneManager.LoadScene(Scene.LoadingScreen.ToString());
    }

    public static void LoaderCallback()
    {
        if (onLoaderCallback != null)
        {
            onLoaderCallback();
            // Cleared after one use, so later calls do nothing until Load stores a new target.
            onLoaderCallback = null;
        }
    }
}
