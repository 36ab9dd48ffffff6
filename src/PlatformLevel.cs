/*
 * Shop data asset holding PlatformLev entries, each with a level, a cost and an unlock threshold.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Shop/PlatformLev")]
public class PlatformLevel : ScriptableObject
{
    public PlatformLev[] platformLevs;
}

[System.Serializable]
public class PlatformLev
{
    public int level;
    public int cost;
    public int unlocksAt;
}
