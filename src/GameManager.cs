using UnityEngine;

public class GameManager : MonoBehaviour
{   
    /// <summary>
    /// Shared shelter rating, starting at 4. Request outcomes add to it or subtract from it.
    /// </summary>
    public static float poundRating = 4f;
    public static bool searching;

    void Start()
    {
        Delegates.onSearchBegin += SetSearchTrue;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onSearchBegin -= SetSearchTrue;
    }

    void SetSearchTrue()
    {
        searching = true;
    }
}
