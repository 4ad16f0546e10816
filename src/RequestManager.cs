/*
 * Runs the request cycle. While no request is active it spawns one after 5 seconds. Accepting
 * starts a search timer, and choosing a dog or letting the timer run out ends the search. An
 * adoption waits 2 seconds, applies the request's match rating and closes it, then shows the
 * response buttons 5 seconds later. Any closed request triggers afterRequestClosed 2 seconds after
 * it closes. A request spawns only when none is active, so activeRequests[0] serves as the current
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RequestManager : MonoBehaviour
{
    /// <summary>
    /// Static and reset in Awake. Each closed request is appended here.
    /// </summary>
    public static List<Request> closedRequests = new List<Request>();
    public GameObject searchTimerBG;
    public GameObject searchTimerValue;
    public GameObject requestContainer;
    public Canvas requestCanvas;
    public SpriteRenderer personSprite;
    public List<Request> activeRequests = new List<Request>();
    public List<string> forenames = new List<string> { "Susan", "Robert", "Aaron", "Marquez", "Davante", "Elliot", "Sam" };
    public List<string> surnames = new List<string> { "Rodgers", "Ford", "Isu", "Williams", "McDonald", "Kofi" };

    float spawnTimer = 5f;
    float currentTimer;
    RequestController rqController;
    SearchTimer timerScript;

    private void Awake()
    {
        requestContainer.SetActive(false);
        rqController = requestContainer.GetComponent<RequestController>();
        searchTimerBG.SetActive(false);
        timerScript = searchTimerValue.GetComponent<SearchTimer>();
        closedRequests = new List<Request>();
    }

    void Start()
    {
        Delegates.onRequestSpawned += ShowRequestUI;
        Delegates.onSearchBegin += HideRequestUI;
        Delegates.onSearchBegin += ShowTimer;
        // HideTimer is subscribed before AutoFailRequest, so the timer is stopped before the
        // request fails.
        Delegates.onSearchTimerExpire += HideTimer;
        Delegates.onSearchTimerExpire += AutoFailRequest;
        Delegates.onDogChosen += CompleteAdoption;
        Delegates.onDogChosen += HideTimerHack;
        Delegates.onAdoptionComplete += HideRequestUI;
        Delegates.onAdoptionComplete += InvokeRequestClosed;
        Delegates.onRequestClosed += CloseRequest;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onRequestSpawned -= ShowRequestUI;
        Delegates.onSearchBegin -= HideRequestUI;
        Delegates.onSearchBegin -= ShowTimer;
        Delegates.onSearchTimerExpire -= HideTimer;
        Delegates.onSearchTimerExpire -= AutoFailRequest;
        Delegates.onDogChosen -= CompleteAdoption;
        Delegates.onDogChosen -= HideTimerHack;
        Delegates.onAdoptionComplete -= HideRequestUI;
        Delegates.onAdoptionComplete -= InvokeRequestClosed;
        Delegates.onRequestClosed -= CloseRequest;
    }

    void Update()
    {
        if (activeRequests.Count <= 0)
        {
            // Counts only while no request is active. Dividing by spawnTimer makes it pass 1 after
            // 5 seconds, after which it resets.
            currentTimer += Time.deltaTime / spawnTimer;
            if (currentTimer > 1)
            {
                currentTimer = 0;
                SpawnRequest();
            }
        }
    }

    void SpawnRequest()
    {
        AudioManager.instance.Play("Bell");
        int rFore = UnityEngine.Random.Range(0, forenames.Count);
        int rSur = UnityEngine.Random.Range(0, surnames.Count);
        var request = new Request(forenames[rFore] + " " + surnames[rSur]);
        activeRequests.Add(request);
        // The controller gets the request before onRequestSpawned is raised, because its
        // PopulateRequest handler reads it.
        rqController.request = request;
        personSprite.sprite = request.sprite;
        Delegates.onRequestSpawned();
    }

    void ShowRequestUI()
    {
        requestContainer.SetActive(true);
    }

    void HideRequestUI()
    {
        requestContainer.SetActive(false);
    }

    void InvokeRequestClosed()
    {
        // For example, a score of 0.25 raises poundRating by 0.25 and sends onRatingIncrease. A
        // score of 0 changes nothing and sends no alert.
        GameManager.poundRating += activeRequests[0].matchRating;
        if (activeRequests[0].matchRating >  0f)
        {
            Delegates.onRatingIncrease(activeRequests[0].matchRating);
        }
        else if (activeRequests[0].matchRating < 0f)
        {
            Delegates.onRatingDecrease(activeRequests[0].matchRating);
        }
        Delegates.onRequestClosed(activeRequests[0]);
    }

    void CloseRequest(Request request)
    {
        HideRequestUI();
        closedRequests.Add(request);
        activeRequests.Remove(request);
        // The coroutine runs on this component, so it stops if this GameObject is deactivated or
        // destroyed before the delay ends.
        StartCoroutine(TriggerAfterRequestClosed());
    }

    IEnumerator TriggerAfterRequestClosed()
    {
        yield return new WaitForSeconds(2f);
        Delegates.afterRequestClosed();
    }

    void CompleteAdoption(GameObject btn)
    {
        ShowRequestUI();
        StartCoroutine(TriggerOnAdoptionComplete());
    }

    IEnumerator TriggerOnAdoptionComplete()
    {
        // WaitForSeconds uses scaled time, so a zero timeScale from GameOverScreen holds these
        // events back.
        yield return new WaitForSeconds(2f);
        Delegates.onAdoptionComplete();
        // Raised after onAdoptionComplete, so onRatingUpdate follows the change that
        // InvokeRequestClosed made to poundRating.
        Delegates.onRatingUpdate();
        StartCoroutine(TriggerAfterAdoptionComplete());
    }

    IEnumerator TriggerAfterAdoptionComplete()
    {
        yield return new WaitForSeconds(5f);
        Delegates.afterAdoptionComplete();
    }

    void ShowTimer()
    {
        // HideTimer or SearchTimer.Awake has already set timeLeft, so each search starts from the
        // full duration.
        timerScript.searching = true;
        AudioManager.instance.Play("Timer");
        searchTimerBG.SetActive(true);
    }

    void HideTimer()
    {
        searchTimerBG.SetActive(false);
        timerScript.searching = false;
        // SearchTimer raises onSearchTimerExpire every frame while its time is used up and
        // searching is on. Clearing searching and refilling timeLeft stops that from repeating.
        timerScript.timeLeft = timerScript.defaultTimer;
    }

    void HideTimerHack(GameObject dogBtn)
    {
        HideTimer();
    }

    void AutoFailRequest()
    {
        AudioManager.instance.CancelSound("Timer");
        Request r = activeRequests[0];
        // Raised like a decline, so the adopt buttons hide as well.
        Delegates.onRequestClosed(r);
        // A timeout lowers poundRating by 0.5, twice what declining costs.
        GameManager.poundRating -= 0.5f;
        Delegates.onRatingUpdate();
    }

    public void playSound(string sound)
    {
        AudioManager.instance.Play(sound);
    }
}
