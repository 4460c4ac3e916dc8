/*
 * Asset, made from Unity's Create menu, holding an array of fish configs.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Fish Config List", menuName = "New Fish Config List")]
public class FishTypes : ScriptableObject
{
    public SeaObjectFish[] fish;
}
