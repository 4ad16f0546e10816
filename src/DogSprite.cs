/*
 * Pairs a dog's still sprite with its animator override, so that Dog picks them together.
 */
using UnityEngine;

[System.Serializable]
public class DogSprite
{
    public Sprite defaultSprite;
    public AnimatorOverrideController animOverride;
}
