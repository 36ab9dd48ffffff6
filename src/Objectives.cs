using UnityEngine;

/// <summary>
/// Holds the per-level objective sets; index 0 is level 1.
/// </summary>
public class Objectives : MonoBehaviour
{
	public static Objectives instance;
	public GameObjectives[] gameObjectives;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		
	}
}

/// <summary>
/// One level's targets; a target of 0 is not asked for.
/// </summary>
[System.Serializable]
public class GameObjectives
{
	public int killParatroopers;
	public int surviveForTime;
	public int destroyHelicopters;
	public int killUsingSpikes;
	public int totalScore;
	public int destroyBombs;
	public int destroyPlanes;
	public int destroyHelicarriers;
}
