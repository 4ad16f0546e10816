using System;
using UnityEngine;

/// <summary>
/// Holds the static events that connect the game's managers. Subscribers add their handlers in
/// Awake or Start and remove them in OnDestroy.
/// </summary>
public class Delegates
{
    /// <summary>
    /// Each event starts with an empty handler. Raising it with no subscribers, or after all of
    /// them have left, therefore does not throw a null reference exception.
    /// </summary>
    public static Action onDogSpawned = delegate { };
    public static Action onRequestSpawned = delegate { };
    public static Action<Request> onRequestClosed = delegate { };
    public static Action afterRequestClosed = delegate { };
    public static Action onSearchBegin = delegate { };
    public static Action<GameObject> onDogClicked = delegate { };
    public static Action<GameObject> onDogChosen = delegate { };
    public static Action onAdoptionComplete = delegate { };
    public static Action afterAdoptionComplete = delegate { };
    public static Action onSearchTimerExpire = delegate { };
    public static Action onRatingUpdate = delegate { };
    public static Action onVictoryCondition = delegate { };
    public static Action onFailureCondition = delegate { };
    // ALERT DELEGATES
    public static Action<float> onRatingIncrease = delegate { };
    public static Action<float> onRatingDecrease = delegate { };
    public static Action<int> onNewDogsSpawned = delegate { };

}
