/*
 * Creates and tracks dogs. Each spawn builds a random Dog, places its prefab at a free spawn point
 * and adds it to availableDogs. Choosing a dog through an adopt button moves it to rehomedDogs,
 * frees its spawn point and destroys its object. After each closed request it checks the failure
 * count and spawns zero to two more dogs, and after each adoption it checks the victory count.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DogManager : MonoBehaviour
{
    /// <summary>
    /// Static, so other code can read the lists. Awake replaces them with new empty lists.
    /// </summary>
    public static List<Dog> availableDogs;
    public static List<Dog> rehomedDogs;
    public GameObject dogContainer;
    public Transform[] spawnPoints;

    GameObject newDogObject;
    /// <summary>
    /// Indexes into spawnPoints that currently hold a dog. ChooseSpawnPoint adds them and RemoveDog
    /// removes them.
    /// </summary>
    List<int> occupiedCells;
    /// <summary>
    /// ChooseSpawnPoint sets this, and it is read straight after to record where the new dog
    /// stands.
    /// </summary>
    int spIndex;

    private void Awake()
    {
        occupiedCells = new List<int>();
        availableDogs = new List<Dog>();
        rehomedDogs = new List<Dog>();
    }

    void Start()
    {
        Delegates.onDogClicked += ToggleDogInfoPanel;
        Delegates.onDogChosen += RemoveDog;
        Delegates.onAdoptionComplete += CheckForVictory;
        Delegates.afterRequestClosed += MaybeSpawnDogs;
        SpawnDog(3);
    }

    // The events are static and outlive this object, so leave them when it is destroyed.
    void OnDestroy()
    {
        Delegates.onDogClicked -= ToggleDogInfoPanel;
        Delegates.onDogChosen -= RemoveDog;
        Delegates.onAdoptionComplete -= CheckForVictory;
        Delegates.afterRequestClosed -= MaybeSpawnDogs;
    }

    // Generate a dog object and spawn it at a random location
    public void SpawnDog(int num = 0)
    {
        // Any num above zero spawns that many dogs. Zero, the default, or a negative value spawns
        // exactly one.
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                Transform spawnPoint = ChooseSpawnPoint();

                var dog = new Dog();

                newDogObject = Instantiate(GameAssets.i.dogPrefab, spawnPoint.position, spawnPoint.rotation);
                newDogObject.transform.SetParent(dogContainer.transform);
                newDogObject.GetComponent<DogController>().dog = dog;
                dog.spawnPointIndex = spIndex;
                availableDogs.Add(dog);
                Delegates.onDogSpawned();
            }
        }
        else
        {
            Transform spawnPoint = ChooseSpawnPoint();

            var dog = new Dog();

            newDogObject = Instantiate(GameAssets.i.dogPrefab, spawnPoint.position, spawnPoint.rotation);
            newDogObject.transform.SetParent(dogContainer.transform);
            newDogObject.GetComponent<DogController>().dog = dog;
            dog.spawnPointIndex = spIndex;
            availableDogs.Add(dog);
            Delegates.onDogSpawned();
        }
    }

    // Pick a random cell from the spawn point array and return it if it's not occupied
    Transform ChooseSpawnPoint()
    {
        bool running = true;
        // Redraws until it gets an index that is not in occupiedCells, so it relies on at least
        // one spawn point being free.
        while (running)
        {
            spIndex = Random.Range(0, spawnPoints.Length);
            if (!occupiedCells.Contains(spIndex))
            {
                running = false;
            }
        }

        occupiedCells.Add(spIndex);
        return spawnPoints[spIndex];
    }

    // Show or hide the name, age and attribute info for the selected dog
    void ToggleDogInfoPanel(GameObject dog)
    {
        AudioManager.instance.Play(AudioManager.GetRandomBark());
        DogController dc = dog.GetComponent<DogController>();
        if (dc.infoPanel.activeInHierarchy)
        {
            dc.infoPanel.SetActive(false);
        }
        else
        {
            dc.infoPanel.SetActive(true);
        }
    }

    void RemoveDog(GameObject btn)
    {
        AudioManager.instance.CancelSound("Timer");
        // The button sits two levels below the dog object. Its grandparent therefore carries the
        // DogController, and that grandparent is the object destroyed.
        Dog removedDog = btn.transform.parent.parent.GetComponent<DogController>().dog;
        RemoveDogFromAvailable(removedDog);
        AddDogToRehomed(removedDog);
        occupiedCells.Remove(removedDog.spawnPointIndex);
        Destroy(btn.transform.parent.parent.gameObject);
    }

    public void AddDogToAvailable(Dog dog)
    {
        availableDogs.Add(dog);
    }

    public void RemoveDogFromAvailable(Dog dog)
    {
        availableDogs.Remove(dog);
    }

    public void AddDogToRehomed(Dog dog)
    {
        rehomedDogs.Add(dog);
    }

    public void RemoveDogFromRehomed(Dog dog)
    {
        rehomedDogs.Remove(dog);
    }

    void MaybeSpawnDogs()
    {
        int r = 0;

        // Reaching 19 available dogs raises the failure event. This call still goes on to spawn
        // dogs afterwards.
        if (availableDogs.Count >= 19)
        {
            Delegates.onFailureCondition();
        }

        // With fewer than 3 dogs, exactly 2 are added. Otherwise integer Range(0, 3) adds 0, 1 or
        // 2, and the alert fires only when at least one dog was added.
        if (availableDogs.Count < 3)
        {
            r += 2;
        }
        else
        {
            r += Random.Range(0, 3);
        }

        for (int i = 0; i < r; i++)
        {
            SpawnDog();
        }

        if (r > 0)
        {
          Delegates.onNewDogsSpawned(r);
        }
    }

    void CheckForVictory()
    {
        if (rehomedDogs.Count >= 50)
        {
            Delegates.onVictoryCondition();
        }
    }
}
