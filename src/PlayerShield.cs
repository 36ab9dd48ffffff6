using UnityEngine;

/// <summary>
/// Shop asset holding the shield power-up entries.
/// </summary>
[CreateAssetMenu(menuName = "Shop/ShieldPowerup")]
public class PlayerShield : ScriptableObject
{
    public ShieldPowerUP[] shieldPowerUPs;
}
