/*
 * Spawns at most `crateCountToSpawn` crates per activation. When `spawnTriggered` is set from
 * outside, Update consumes the flag and starts a spawn after a random delay, provided the tank is
 * alive and the game is not won. The spawn is a percentage roll, gated by whether the tank is
 * missing health, shields or spikes and by GameController's `canSpawnCrate`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrateSpawner : MonoBehaviour
{
    public float crateSpawnPercent = 5f;
    public float maxSpawnTime = 1.25f;
    public bool spawnTriggered;
    public int crateCountToSpawn = 1;
    public float minSpawnTime;
    public int crateCountSpawned;

    void OnEnable()
    {
        spawnTriggered = false;
        crateCountSpawned = 0;
    }
    void Update()
    {
        if (spawnTriggered)
        {
            if(!TankHealth.instance.isDead)
            {
                if (crateCountSpawned < crateCountToSpawn && !InGameObjectives.instance.gameWin)
                {
                    // Clearing the flag here makes one trigger yield at most one spawn attempt. A
                    // trigger that arrives once the count limit is reached stays set but is never
                    // acted on.
                    spawnTriggered = false;
                    crateCountSpawned++;
                    StartCoroutine(Spawn());
                }
            }
           
        }
    }
    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(Random.Range(minSpawnTime, maxSpawnTime));
        SpawnCrate();
    }
    public void SpawnCrate()
    {
        // Integer Random.Range excludes 100, so the roll is 1–99. With `crateSpawnPercent` 5,
        // rolls 1–5 pass, about 5 in 99.
        var random = Random.Range(1, 100);

        if (random <= crateSpawnPercent)
        {
            // No crate is spawned when health, shields and spikes are all full, even if the roll
            // passed.
            if (TankHealth.instance.currentHealth< TankHealth.instance.maxHealth || TankManager.instance.shieldCount < TankManager.instance.maxShieldCount || TankManager.instance.spikeCount < TankManager.instance.maxSpikeCount)
            {
                if (!GameController.instance.canSpawnCrate)
                    return;

                ObjectsPooler.instance.InstantiatePooledObject("Crate", transform.position, Quaternion.identity);
                GameController.instance.ReEnableCrateSpawn();
            }
        }
    }
    private void OnDisable()
    {
        spawnTriggered = false;
        StopAllCoroutines();
    }

}
