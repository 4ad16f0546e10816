/*
 * Counts down the search while searching is set and shows the share of time left as the Image
 * fill. Once time runs out it raises onSearchTimerExpire every frame until a handler clears
 * searching.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SearchTimer : MonoBehaviour
{
    public float defaultTimer = 10f;
    [HideInInspector]
    public bool searching;
    public float timeLeft;

    Image timerBar;

    private void Awake()
    {
        timeLeft = defaultTimer;
    }

    void Start()
    {
        timerBar = GetComponent<Image>();
    }

    void Update()
    {
        if (!searching)
        {
            return;
        }
        else 
        {
            if (timeLeft > 0f)
            {
                timeLeft -= Time.deltaTime;
                // For example, 4 seconds left of 10 gives a fill of 0.4.
                timerBar.fillAmount = timeLeft / defaultTimer;
            }
            else
            {
                Delegates.onSearchTimerExpire();
            }
        }
    }
}
