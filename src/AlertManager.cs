/*
 * Shows a short on-screen alert when the rating rises or falls or new dogs spawn, by listening to
 * the static Delegates events. Each alert sets the text, enables it, restarts the timer and plays
 * the alert sound, and Update hides the text once the timer fills.
 */
using TMPro;
using UnityEngine;

public class AlertManager : MonoBehaviour
{
    public TextMeshProUGUI alertText;
    /// <summary>
    /// Seconds an alert stays visible.
    /// </summary>
    float alertDuration = 3f;
    /// <summary>
    /// Fraction of alertDuration that has passed, from 0 to just over 1.
    /// </summary>
    float currentAlertLength;
    bool alertShowing;

    private void Awake()
    {
        alertText.enabled = false;
    }

    void Start()
    {
        Delegates.onRatingIncrease += RatingUpAlert;
        Delegates.onRatingDecrease += RatingDownAlert;
        Delegates.onNewDogsSpawned += NewDogsAlert;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onRatingIncrease -= RatingUpAlert;
        Delegates.onRatingDecrease -= RatingDownAlert;
        Delegates.onNewDogsSpawned -= NewDogsAlert;
    }

    void Update()
    {
        if (alertShowing)
        {
            // Dividing by alertDuration makes this pass 1 after 3 seconds. At 60 frames per second
            // each frame adds about 0.0056.
            currentAlertLength += Time.deltaTime / alertDuration;
            if (currentAlertLength > 1)
            {
                currentAlertLength = 0;
                HideAlertText();
                alertShowing = false;
            }
        }
    }

    void RatingUpAlert(float inc)
    {
        UpdateAlertText("Rating increased!");
    }

    void RatingDownAlert(float dec)
    {
        UpdateAlertText("Rating decreased!");
    }

    void NewDogsAlert(int num)
    {
        // Any count of 1 or less gets the singular text. DogManager raises this event only with a
        // count above zero.
        if (num > 1)
        {
            UpdateAlertText(num + " new dogs need homes");
        }
        else
        {
            UpdateAlertText(num + " new dog needs a home");
        }
    }

    void UpdateAlertText(string text)
    {
        alertText.text = text;
        ShowAlertText();
        alertShowing = true;
        // Restarts the timer, so each alert shows for the full duration.
        currentAlertLength = 0;
        AudioManager.instance.Play("NewAlert");
    }

    void ShowAlertText()
    {
        alertText.enabled = true;
    }

    void HideAlertText()
    {
        alertText.enabled = false;
    }
}
