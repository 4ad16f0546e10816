using TMPro;
using UnityEngine;

public class PopulateStats : MonoBehaviour
{
    public TextMeshProUGUI availableCount;
    public TextMeshProUGUI rehomedCount;
    public TextMeshProUGUI failedCount;

    // Start is called before the first frame update
    private void Start()
    {
        // Setting the initial values for the counts
        availableCount.text = DogManager.availableDogs.Count.ToString();
        rehomedCount.text = DogManager.rehomedDogs.Count.ToString();
        // Failed is derived rather than stored: closed requests minus rehomed dogs. For example, 7
        // closed and 4 rehomed shows 3.
        failedCount.text = (RequestManager.closedRequests.Count - DogManager.rehomedDogs.Count).ToString();
 
        // Linking the events in the Delegates script to the respective update functions
        Delegates.onDogSpawned += UpdateAvailableCount;
        // Closing a request can change both the rehomed and failed counts, so both counters
        // refresh on the same event.
        Delegates.afterRequestClosed += UpdateRehomedCount;
        Delegates.afterRequestClosed += UpdateFailedCount;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onDogSpawned -= UpdateAvailableCount;
        Delegates.afterRequestClosed -= UpdateRehomedCount;
        Delegates.afterRequestClosed -= UpdateFailedCount;
    }

    // Functions to update the count text
    private void UpdateAvailableCount()
    {
        availableCount.text = DogManager.availableDogs.Count.ToString();
    }
    private void UpdateRehomedCount()
    {
        rehomedCount.text = DogManager.rehomedDogs.Count.ToString();
    }

    private void UpdateFailedCount()
    {
        //Failed = no. of closed requests - no. of rehomed dogs
        failedCount.text = (RequestManager.closedRequests.Count - DogManager.rehomedDogs.Count).ToString();
    }
}
