/*
 * Turns left mouse clicks into game events. A 2D raycast at the click point finds a collider, and
 * its tag decides whether to raise onDogClicked or onDogChosen.
 */
using UnityEngine;

public class ClickManager : MonoBehaviour
{
    public GameObject requestContainer;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // A zero direction tests only the colliders under the point itself.
            var hit = Physics2D.Raycast(new Vector2(mousePos2D.x, mousePos2D.y), Vector2.zero);

            if (hit.collider != null)
            {
                if (hit.collider.tag == "Dog")
                {
                    // Dog clicks are ignored while the request panel is showing.
                    if (!requestContainer.activeInHierarchy)
                    {
                        AudioManager.instance.Play("Click");
                        Delegates.onDogClicked(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.tag == "AdoptBtn")
                {
                    AudioManager.instance.Play("Click");
                    Delegates.onDogChosen(hit.collider.gameObject);
                }
            }
        }
    }
}
