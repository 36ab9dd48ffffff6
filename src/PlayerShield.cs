/*
 * Shop data asset listing shield power-up entries, each with an unlock threshold, a duration and a
 * cost.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Shop/ShieldPowerup")]
public class PlayerShield : ScriptableObject
{
    public ShieldPowerUP[] shieldPowerUPs;
}

[System.Serializable]
public class ShieldPowerUP
{
    public int unlocksAt;
    public float time;
    public int cost;
}
