using UnityEngine;
using UnityEngine.UI;

public class RatingBar : MonoBehaviour
{
    private Image ratingBarFill;

    private void Awake()
    {
        ratingBarFill = GetComponent<Image>();
        // fillAmount runs from 0 to 1, so a 3-star rating fills 3 / 5 = 0.6 of the bar.
        ratingBarFill.fillAmount = GameManager.poundRating / 5f;
    }

    private void Start()
    {
        Delegates.onRatingUpdate += UpdateRatingBar;
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onRatingUpdate -= UpdateRatingBar;
    }

    private void UpdateRatingBar()
    {
        // Limiting the rating to between 0 and 5 stars
        if (GameManager.poundRating > 5)
        {
            GameManager.poundRating = 5;
        }

        if (GameManager.poundRating < 0)
        {
            GameManager.poundRating = 0;
        }
        
        ratingBarFill.fillAmount = GameManager.poundRating / 5f;
    }
}
