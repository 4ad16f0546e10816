/*
 * Calls SceneLoader.LoaderCallback once, on this object's first Update, and does nothing after
 * that.
 */
using UnityEngine;

public class LoaderCallback : MonoBehaviour
{
    bool isFirstUpdate = true;

    private void Update()
    {
        if (isFirstUpdate)
        {
            isFirstUpdate = false;

            SceneLoader.LoaderCallback();
        }
    }
}
