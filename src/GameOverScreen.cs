/*
 * Shows the victory or failure screen when its event is raised and freezes the game by setting
 * Time.timeScale to 0. Both screens start hidden in Awake.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
    public GameObject victoryScreen;
    public GameObject failureScreen;

    private void Awake()
    {
        victoryScreen.SetActive(false);
        failureScreen.SetActive(false);
    }

    void Start()
    {
        Delegates.onVictoryCondition += DoVictoryScreen;
        Delegates.onFailureCondition += DoFailureScreen;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onVictoryCondition -= DoVictoryScreen;
        Delegates.onFailureCondition -= DoFailureScreen;
    }

    void PauseEverything()
    {
        // A zero time scale stops timers based on deltaTime and delays WaitForSeconds coroutines.
        // It stays at zero until something sets it back.
        Time.timeScale = 0f;
    }

    void DoVictoryScreen()
    {
        PauseEverything();
        victoryScreen.SetActive(true);
    }

    void DoFailureScreen()
    {
        PauseEverything();
        failureScreen.SetActive(true);
    }
}
