/*
 * Spawns paratroopers from the object pool at this object's position, with tougher kinds unlocked
 * as match time passes. ParaSpawnRegionTrigger sets spawnTriggered. Update consumes that flag,
 * counts it against paraCountToSpawn and starts Spawn, which waits a random delay and then calls
 * SelectParatrooperToSpawnByTime. That method lowers the unlock times and raises the chances by
 * the saved player level, rolls one number against cumulative percent bands to choose a pool tag,
 * and copies spawnPt onto the new ParaEnemy. OnEnable restores the base times and percents and
 * decides whether this pass drops one paratrooper or two.
 */
using UnityEngine;
using System.Collections;

public class ParaSpawner : MonoBehaviour
{
	/// <summary>
	/// Set from outside when the carrier enters the spawn region. Update clears it, so each entry
	/// yields at most one spawn.
	/// </summary>
	public bool spawnTriggered;

	/// <summary>
	/// spawnPt is copied onto every spawned ParaEnemy as heliSpawnPt. The delay before each spawn
	/// is drawn between minSpawnTime and maxSpawnTime seconds.
	/// </summary>
	[Header("Spawn")]
	public int spawnPt;
	public float minSpawnTime;
	public float maxSpawnTime = 1.25f;
	/// <summary>
	/// Counts the spawns started since the last OnEnable. Update stops starting new ones once this
	/// reaches paraCountToSpawn.
	/// </summary>
	int paraCountSpawned;

	/// <summary>
	/// These are cumulative upper bounds of one roll, not separate chances. A roll of 1 to 99 picks
	/// the first band whose bound it does not exceed, checked from ninja down to shield. With the
	/// defaults the bands are 1-5 ninja, 6-10 machine gun, 11-20 low altitude, 21-30 shooter, 31-40
	/// shield and 41-99 plain, so the plain kind gets 59 of 99 values. A bound below the one
	/// checked before it leaves its band empty.
	/// </summary>
	public float paraEnemyShieldPercent = 40f;
	public float paraEnemyShooterPercent = 30f;
	public float paraEnemyLowAltPercent = 20f;
	public float paraEnemyMachineGunPercent = 10f;
	public float paraEnemyNinjaLowAltPercent = 5f;

	/// <summary>
	/// How many paratroopers this pass may drop, 1 or 2. OnEnable sets it, choosing 2 only after
	/// the match timer passes paraCount2SpawnTime.
	/// </summary>
	[Header("ParaToSpawn")] public int paraCountToSpawn = 1;
	public float paraCount2SpawnPercent = 5f;
	public float paraCount2SpawnTime = 100f;

	/// <summary>
	/// Player levels that unlock each kind in SelectParatrooperToSpawn.
	/// </summary>
	[Header("LevelBaseSpawn")]
	public int paraShieldLevel=3;
	public int paraShooterLevel=5;
	public int paraLowAltitudeLevel=13;
	public int paraMachineGunLevel=15;
	public int paraNinjaLowAltitudeLevel=18;

	/// <summary>
	/// Match seconds at which each kind unlocks in SelectParatrooperToSpawnByTime. OnEnable resets
	/// them and each spawn lowers them.
	/// </summary>
	[Header("TimeBaseSpawn")]
	public string paraToSpawnName=string.Empty;

	public int paraShieldTime=20;
	public int paraShooterTime=40;
	public int paraLowAltitudeTime=60;
	public int paraMachineGunTime=80;
	public int paraNinjaLowAltitudeTime=100;

	/// <summary>
	/// Resets per-pass state. The times and percents have to be restored here because every spawn
	/// shifts them further.
	/// </summary>
	void OnEnable()
	{
		spawnTriggered = false;
		paraCountSpawned = 0;

		paraShieldTime = 20;
		paraShooterTime = 40;
		paraLowAltitudeTime = 60;
		paraMachineGunTime = 80;
		paraNinjaLowAltitudeTime = 100;

		paraEnemyShieldPercent = 40f;
		paraEnemyShooterPercent = 30f;
		paraEnemyLowAltPercent = 20f;
		paraEnemyMachineGunPercent = 10f;
		paraEnemyNinjaLowAltPercent = 5f;

		// paraCount2SpawnPercent starts at 5 and rises by half the player level; at level 10 it is 10.
		paraCount2SpawnPercent = 5f + (SaveManager.Instance.state.playerLevel * 0.5f);

		if (GameController.instance.timer > paraCount2SpawnTime)
		{
			// This roll gives 0 to 99 and doubles the drop only when it falls below
			// paraCount2SpawnPercent. At level 10 that means values 0-9, a 10 in 100 chance.
			// Before the timer passes paraCount2SpawnTime the count stays 1 without rolling.
			int rand = Random.Range(0, 100);

			if (rand < paraCount2SpawnPercent)
			{
				paraCountToSpawn = 2;
			}
			else
			{
				paraCountToSpawn = 1;
			}

		}
		else
		{
			paraCountToSpawn = 1;
		}

	}

	/// <summary>
	/// While the tank is dead, the game is won or the count is used up, the trigger flag is left
	/// set rather than cleared.
	/// </summary>
	void Update()
	{
		if (spawnTriggered && !TankHealth.instance.isDead && paraCountSpawned < paraCountToSpawn && !InGameObjectives.instance.gameWin)
		{
			// The flag is cleared and the spawn counted right away rather than after the delay, so
			// the next frame does not start a second coroutine for the same trigger.
			spawnTriggered = false;
			paraCountSpawned++;
			StartCoroutine(Spawn());
		}
	}

	/// <summary>
	/// Waits a random float delay between minSpawnTime and maxSpawnTime, then picks and places one
	/// paratrooper at this transform.
	/// </summary>
	IEnumerator Spawn()
	{
		yield return new WaitForSeconds(Random.Range(minSpawnTime, maxSpawnTime));
		SelectParatrooperToSpawnByTime(transform);
	}

	/// <summary>
	/// Level-based picker. The highest tier the saved player level reaches decides which bands are
	/// rolled, and kinds above that tier are never checked, so their values fall to the next band
	/// down. For example, at level 5 with the OnEnable percents: rand 1-30 gives a shooter, 31-40 a
	/// shield and 41-99 the plain kind. Below paraShieldLevel every spawn is the plain kind.
	/// </summary>
	void SelectParatrooperToSpawn()
	{
		int rand = 0;

		if (SaveManager.Instance.state.playerLevel >= paraNinjaLowAltitudeLevel)
		{
			rand = Random.Range(1, 100);

			if (rand <= paraEnemyNinjaLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyNinjaLowAltitude", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyMachineGunPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyMachineGun", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
		}
		else if (SaveManager.Instance.state.playerLevel >= paraMachineGunLevel)
		{
			rand = Random.Range(1, 100);

			if (rand <= paraEnemyMachineGunPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyMachineGun", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
		}
		else if (SaveManager.Instance.state.playerLevel >= paraLowAltitudeLevel)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
		}
		else if (SaveManager.Instance.state.playerLevel >= paraShooterLevel)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
		}
		else if (SaveManager.Instance.state.playerLevel >= paraShieldLevel)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
			}
		}
		else if (SaveManager.Instance.state.playerLevel < paraShieldLevel)
		{
			GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", transform.position, Quaternion.identity);
			temp.GetComponent<ParaEnemy>().heliSpawnPt=spawnPt;
		}

	}

	/// <summary>
	/// Each call subtracts playerLevel*4 seconds from every unlock time and adds playerLevel to the
	/// shield, shooter and low-altitude percents, or half that to the machine-gun and ninja ones.
	/// It works on the previous call's result, so these values keep moving with every spawn until
	/// OnEnable resets them. At level 0 nothing changes.
	/// </summary>
	public void SelectParatrooperToSpawnByTime(Transform spawnPoint)
	{
		// Example at level 10: the first call moves the times to ninja 60 s, machine gun 40, low
		// altitude 20, shooter 0 and shield -20. A second call gives 20, 0, -20, -40 and -60, and
		// a negative time counts as already reached.
		paraNinjaLowAltitudeTime = paraNinjaLowAltitudeTime - (SaveManager.Instance.state.playerLevel * 4);
		paraMachineGunTime = paraMachineGunTime - (SaveManager.Instance.state.playerLevel * 4);
		paraLowAltitudeTime = paraLowAltitudeTime - (SaveManager.Instance.state.playerLevel *4);
		paraShooterTime = paraShooterTime - (SaveManager.Instance.state.playerLevel * 4);
		paraShieldTime = paraShieldTime - (SaveManager.Instance.state.playerLevel * 4);

		// Example at level 10: the first call gives shield 50, shooter 40, low altitude 30,
		// machine gun 15 and ninja 10. The second gives 60, 50, 40, 20 and 15. Each value stops at
		// its cap: 90, 80, 65, 50 and 25.
		paraEnemyShieldPercent = paraEnemyShieldPercent + SaveManager.Instance.state.playerLevel;
		if (paraEnemyShieldPercent >= 90f)
			paraEnemyShieldPercent = 90;

		paraEnemyShooterPercent = paraEnemyShooterPercent + SaveManager.Instance.state.playerLevel;
		if (paraEnemyShooterPercent >= 80f)
			paraEnemyShooterPercent = 80;

		paraEnemyLowAltPercent = paraEnemyLowAltPercent + SaveManager.Instance.state.playerLevel;
		if (paraEnemyLowAltPercent >= 65f)
			paraEnemyLowAltPercent = 65;

		paraEnemyMachineGunPercent = paraEnemyMachineGunPercent + (SaveManager.Instance.state.playerLevel * 0.5f);
		if (paraEnemyMachineGunPercent >= 50f)
			paraEnemyMachineGunPercent = 50f;

		paraEnemyNinjaLowAltPercent = paraEnemyNinjaLowAltPercent + (SaveManager.Instance.state.playerLevel * 0.5f);
		if (paraEnemyNinjaLowAltPercent >= 25f)
			paraEnemyNinjaLowAltPercent = 25f;

		int rand = 0;

		// Tiers are tried from the latest unlock time down, and the first one the match timer has
		// reached decides which bands are rolled. With the level 10 first-call numbers and a timer
		// of 45 s, the machine-gun tier applies: rand 1-15 gives machine gun, 16-30 low altitude,
		// 31-40 shooter, 41-50 shield and 51-99 plain.
		if (GameController.instance.timer >= paraNinjaLowAltitudeTime)
		{
			// Random.Range with int arguments excludes the upper bound, so rand runs from 1 to 99.
			rand = Random.Range(1, 100);

			if (rand <= paraEnemyNinjaLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyNinjaLowAltitude", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyMachineGunPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyMachineGun", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
		}
		else if (GameController.instance.timer >= paraMachineGunTime)
		{
			rand = Random.Range(1, 100);

			if (rand <= paraEnemyMachineGunPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyMachineGun", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
		}
		else if (GameController.instance.timer >= paraLowAltitudeTime)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyLowAltPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyLowAltitude", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
		}
		else if (GameController.instance.timer >= paraShooterTime)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyShooterPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
		}
		else if (GameController.instance.timer >= paraShieldTime)
		{
			rand = Random.Range(1, 100);
			if (rand <= paraEnemyShieldPercent)
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShield", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
			else
			{
				GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
				temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
			}
		}
		else if (GameController.instance.timer < paraShieldTime)
		{
			GameObject temp = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemy", spawnPoint.position, Quaternion.identity);
			temp.GetComponent<ParaEnemy>().heliSpawnPt = spawnPt;
		}
	}

	/// <summary>
	/// Drops any pending Spawn delay and the trigger flag, so no paratrooper appears after the
	/// spawner is switched off.
	/// </summary>
	void OnDisable()
	{
		spawnTriggered = false;
		StopAllCoroutines();
	}
}
