using System.Collections.Generic;
using UnityEngine;

public class AttributeManager : MonoBehaviour
{
    // Dictionary that holds all of the available attributes for the dogs
    public static Dictionary<string, List<string>> attributes = new Dictionary<string, List<string>>();

    // Populate the attribute dictionary on awake
    void Awake()
    {
        // Dictionary.Add throws on an existing key, and this static dictionary is not cleared
        // here, so this Awake must run only once per process.
        attributes.Add("kids", new List<string> { "no", "yes" });
        attributes.Add("activity", new List<string> { "low", "high" });
        attributes.Add("size", new List<string> { "small", "medium", "large" });
        attributes.Add("age", new List<string> { "puppy", "dog", "oldie" });
    }
}
