/*
 * Holds one adoption request: a name, a random person sprite and one random value for each
 * attribute in AttributeManager.attributes. Its attribute keys therefore match a Dog's, which
 * RequestController relies on when it scores a match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Request
{
    public Sprite sprite;
    public string name;
    public Dog dog;
    public float matchRating;
    public Dictionary<string, string> attributes = new Dictionary<string, string>();

    public Request(string name)
    {
        this.name = name;
        GetRandomSprite();
        GetRandomAttributes();
    }

    void GetRandomSprite()
    {
        int r = Random.Range(0, GameAssets.i.peopleSprites.Length);
        sprite = GameAssets.i.peopleSprites[r];
    }

    void GetRandomAttributes()
    {
        foreach (KeyValuePair<string, List<string>> pair in AttributeManager.attributes)
        {
            int r = Random.Range(0, pair.Value.Count);
            attributes.Add(pair.Key, pair.Value[r]);
        }
    }
}
