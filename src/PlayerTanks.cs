using UnityEngine;

/// <summary>
/// Shop asset holding one tank's stats.
/// </summary>
[CreateAssetMenu(menuName = "Shop/PlayerTank")]
public class PlayerTanks : ScriptableObject
{
    public PlayerTankStats playerTankInfo;
}
