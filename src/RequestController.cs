/*
 * Fills in the request panel and handles the replies to it. When a request spawns it writes the
 * person's name and wishes. When a dog is chosen it attaches the dog, shows its picture and
 * replies according to a match score. The score is stored on the request so RequestManager can
 * apply it to the rating, while declining closes the request at once at a fixed cost.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RequestController : MonoBehaviour
{
    [HideInInspector]
    public Request request;
    public SpriteRenderer requestSprite;
    public GameObject requestDogPic;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI speechText;
    public GameObject responseBtnContainer;

    void Awake()
    {
        Delegates.onRequestSpawned += PopulateRequest;
        requestDogPic.SetActive(false);
    }

    void Start()
    {
        Delegates.onDogChosen += AddDogToRequest;
        Delegates.onDogChosen += ShowAdoptionText;
        Delegates.afterAdoptionComplete += ShowBtns;
        Delegates.onRequestClosed += HideDogPic;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onRequestSpawned -= PopulateRequest;
        Delegates.onDogChosen -= AddDogToRequest;
        Delegates.onDogChosen -= ShowAdoptionText;
        Delegates.afterAdoptionComplete -= ShowBtns;
        Delegates.onRequestClosed -= HideDogPic;
    }

    void PopulateRequest()
    {
        nameText.text = request.name;
        speechText.text = "I would like a good boi please.<br>";
        speechText.text += "<br><b>Looking for:</b><br>";

        foreach (KeyValuePair<string, string> pair in request.attributes)
        {
            speechText.text += "<br><b>" + pair.Key + ":</b> " + pair.Value;
        }
    }

    /// <summary>
    /// Declining skips the search. onRequestClosed fires straight away and the rating drops by a
    /// fixed 0.25, followed by onRatingUpdate and the alert event.
    /// </summary>
    public void OnNegativeResponse()
    {
        responseBtnContainer.SetActive(false);
        speechText.text = "Well screw you, then!";
        Delegates.onRequestClosed(request);
        GameManager.poundRating -= 0.25f;
        Delegates.onRatingUpdate();
        Delegates.onRatingDecrease(0.25f);
        responseBtnContainer.SetActive(true);
    }

    /// <summary>
    /// Accepting only raises onSearchBegin. RequestManager hides the panel and starts the search
    /// timer in response.
    /// </summary>
    public void OnPositiveResponse()
    {
        Delegates.onSearchBegin();
    }

    // Calculate a match quality from -0.5f to 0.5f
    float CalculateMatchRating(Dog dog, Request request)
    {
        float score = 0f;
        foreach (KeyValuePair<string, string> attribute in dog.attributes)
        {
            // Both dictionaries are built from the same AttributeManager keys, so the lookup finds
            // every key.
            if (attribute.Value == request.attributes[attribute.Key])
            {
                // With four attributes worth 0.125 each, three matches and one miss give 0.375
                // minus 0.125, which is 0.25.
                score += 0.125f;
            }
            else
            {
                score -= 0.125f;
            }
        }
        
        // Stored so that RequestManager can add it to the rating when the adoption completes.
        request.matchRating = score;
        return score;
    }

    public void ShowAdoptionText(GameObject btn)
    {
        Dog dog = btn.transform.parent.parent.GetComponent<DogController>().dog;
        float matchRating = CalculateMatchRating(dog, request);
        responseBtnContainer.SetActive(false);

        // Scores are multiples of 0.125, which floats hold exactly, so the equality tests work.
        // Each of the five possible scores (0.5, 0.25, 0, -0.25 and -0.5) maps to one reply.
        if (matchRating == 0.5f)
        {
            speechText.text = "This is a wonderful match! Thank you so much!";
        }
        else if (matchRating > 0.24f)
        {
            speechText.text = "Thank you, this seems good.";
        }
        else if (matchRating == 0f)
        {
            speechText.text = "That's an ok match.";
        }
        else if (matchRating > -0.26f)
        {
            speechText.text = "If you say so . . .";
        }
        else
        {
            speechText.text = "This is nothing like what I asked for. I consider this a personal insult!";
        }
    }

    void AddDogToRequest(GameObject btn)
    {
        Dog selectedDog = btn.transform.parent.parent.GetComponent<DogController>().dog;
        
        request.dog = selectedDog;
        requestDogPic.GetComponent<SpriteRenderer>().sprite = selectedDog.sprite;
        requestDogPic.SetActive(true);
    }

    public void ShowBtns()
    {
        responseBtnContainer.SetActive(true);
    }

    void HideDogPic(Request r)
    {
        requestDogPic.SetActive(false);
    }
}
