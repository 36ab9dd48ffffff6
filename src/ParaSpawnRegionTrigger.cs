/*
 * Arms spawning when aircraft enter this region: helicopters set their paratrooper and crate
 * spawners, planes their shooter.
 */
using UnityEngine;

public class ParaSpawnRegionTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "EnemyHeli")
		{
			col.GetComponent<ParaSpawner>().spawnTriggered = true;
			col.GetComponent<CrateSpawner>().spawnTriggered = true;
		}

		if (col.tag == "EnemyPlane")
		{
			col.GetComponent<EnemyShoot>().spawnTriggered = true;
		}
	}
}
