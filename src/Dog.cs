using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A randomly generated adoptable dog. The constructor fills every field, so GameAssets.i and
/// AttributeManager.attributes must already be set up.
/// </summary>
public class Dog
{
    public int spawnPointIndex;
    public Sprite sprite;
    public AnimatorOverrideController animOverride;
    public string name;
    public int age;
    public Dictionary<string, string> attributes = new Dictionary<string, string>();

    public Dog()
    {
        RandomDogSprite();
        RandomDogName();
        RandomDogAge();
        RandomDogAttributes();
    }

    // Generate a random sprite for the dog from a list of dog sprites
    void RandomDogSprite()
    {
        int r = Random.Range(0, GameAssets.i.dogSprites.Length);
        sprite = GameAssets.i.dogSprites[r].defaultSprite;
        animOverride = GameAssets.i.dogSprites[r].animOverride;
    }

    // Generate a random name for the dog from a list of names
    void RandomDogName()
    {
        int r = Random.Range(0, DogNames.names.Length);
        name = DogNames.names[r];
    }

    // Generate a random age for the dog
    void RandomDogAge()
    {
        // The int overload of Random.Range excludes the upper bound, so age is 0 to 11.
        age = Random.Range(0, 12);
    }

    // Generate a set of random attributes for the dog from a list of available attributes
    void RandomDogAttributes()
    {
        foreach (KeyValuePair<string, List<string>> pair in AttributeManager.attributes)
        {
            int r = Random.Range(0, pair.Value.Count);
            // Gives one value per AttributeManager key, so a dog has the same key set as a
            // Request.
            attributes.Add(pair.Key, pair.Value[r]);
        }
    }
}
