using UnityEngine;

/// <summary>
/// Shop asset holding one tank's stats.
/// </summary>
[CreateAssetMenu(menuName = "Shop/PlayerTank")]
public class PlayerTanks : ScriptableObject
{
    public PlayerTankStats playerTankInfo;
}

/// <summary>
/// A tank's shop entry; the arrays are indexed by upgrade level.
/// </summary>
[System.Serializable]
public class PlayerTankStats
{
    public string tankName;
    public int unlocksAtLevel;
    public int unlockCost;
    public float[] firerate;
    public float[] health;
    public int[] bullets;
    public int[] upgradeUnlocksAt;
    public int[] upgradeCost;
}
