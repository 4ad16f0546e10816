/*
 * Drives one dog's scene object by showing its Dog data's sprite, animation and info panel. It
 * also reacts to shared events by hiding the panel, showing or hiding the adopt button, and
 * barking. Because every dog subscribes, each event reaches all dogs at once. The Hack methods
 * only adapt the handlers to events that carry an argument.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DogController : MonoBehaviour
{
    public Dog dog;
    public GameObject infoPanel;
    public TextMeshPro nameText;
    public TextMeshPro ageText;
    public TextMeshPro attributeText;
    public GameObject adoptBtn;

    SpriteRenderer spriteRenderer;
    Animator animator;

    private void Awake()
    {
        HideAdoptButton();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// DogManager assigns dog right after Instantiate. Instantiate runs Awake but not Start, so the
    /// Dog data is first read here.
    /// </summary>
    void Start()
    {
        Delegates.onRequestSpawned += HideInfoPanel;
        Delegates.onDogChosen += HideInfoPanelHack;
        Delegates.onSearchBegin += ShowAdoptButton;
        Delegates.onRequestClosed += HideAdoptButtonHack;
        // Every dog in the scene barks when a request spawns.
        Delegates.onRequestSpawned += PlayRandomBark;
        spriteRenderer.sprite = dog.sprite;
        animator.runtimeAnimatorController = dog.animOverride;

        PopulateInfoPanel();
        infoPanel.SetActive(false);
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onRequestSpawned -= HideInfoPanel;
        Delegates.onDogChosen -= HideInfoPanelHack;
        Delegates.onSearchBegin -= ShowAdoptButton;
        Delegates.onRequestClosed -= HideAdoptButtonHack;
        Delegates.onRequestSpawned -= PlayRandomBark;
    }

    // Put dog object into info panel
    void PopulateInfoPanel()
    {
        nameText.text = dog.name;
        ageText.text = dog.age.ToString();
        // The text uses TextMeshPro rich-text tags. Each attribute adds its bold key and value on
        // a new line.
        attributeText.text = "<b>Needs:</b><br>";

        foreach (KeyValuePair<string, string> pair in dog.attributes)
        {
            attributeText.text += "<b>" + pair.Key + ":</b> " + pair.Value + "<br>";
        }
    }
    
    void ShowAdoptButton()
    {
        // adoptBtn may be unassigned, so the code checks that it exists first.
        if (adoptBtn)
        {
            adoptBtn.SetActive(true);
        }
    }

    void HideAdoptButton()
    {
        if (adoptBtn)
        {
            adoptBtn.SetActive(false);
        }
    }

    void HideAdoptButtonHack(Request r)
    {
        HideAdoptButton();
    }

    void HideInfoPanel()
    {
        if (infoPanel)
        {
            infoPanel.SetActive(false);
        }
    }

    void HideInfoPanelHack(GameObject btn)
    {
        HideInfoPanel();
    }

    void PlayRandomBark()
    {
        AudioManager.instance.Play(AudioManager.GetRandomBark());
    }
}
