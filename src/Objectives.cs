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
