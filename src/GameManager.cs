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

    void SetSearchTrue()
    {
        searching = true;
    }
}
