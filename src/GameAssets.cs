/*
 * Gives global access to shared prefabs and sprites. The first read of i instantiates the
 * GameAssets prefab from Resources and caches its component for later reads.
 */
using UnityEngine;

public class GameAssets : MonoBehaviour
{
    private static GameAssets _i;

    public static GameAssets i
    {
        get
        {
            if (_i == null) _i = (Instantiate(Resources.Load("GameAssets")) as GameObject).GetComponent<GameAssets>();
            return _i;
        }
    }

    public GameObject dogPrefab;
    public DogSprite[] dogSprites;
    public Sprite[] peopleSprites;
}
