/*
 * Runs enemy spawning for a level as one chain of coroutines that restarts itself and is grouped
 * into waves. OnEnable resets the wave state and starts DisplayWaveNumber, which shows the wave
 * label for two seconds and then starts Spawn. Each Spawn places at most one enemy, then starts
 * either the next Spawn or, once the wave's count is reached, DisplayWaveNumber again. Planes and
 * hovercraft are gated by flags that timed coroutines clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawn : MonoBehaviour
{
    public static EnemySpawn instance;

    public float minPlaneSpawnTimeDelay;
    public float maxPlaneSpawnDelay;
    /// <summary>
    /// True while a plane may not be spawned; EnablePlaneSpawn clears it after a random delay
    /// between the plane delay bounds.
    /// </summary>
    public bool planeSpawned;

    public float minHoverSpawnTimeDelay;
    public float maxHoverSpawnDelay;
    /// <summary>
    /// True while a hovercraft may not be spawned. Only EnableHoverSpawn clears it, and that runs
    /// on enable and after HoverDestroyed.
    /// </summary>
    public bool hoverSpawned;
    /// <summary>
    /// While true, Spawn places no enemies and the wave cannot end.
    /// </summary>
    public bool hoverInGame;

    [Header("Spawn")]
    public Text waveText;
    public Animator waveAnim;
    public GameObject[] sp;
    public float minSpawnTime;
    public float maxSpawnTime;
    public int currentCount;

    [Header("Plane")]
    public int planeSpawnLevel = 11;
    public float planeSpawnPercent = 5;
    public float spawnDelay_before = 4;
    public float spawnDelay_after = 1;

    [Header("Hover")]
    public int hoverSpawnLevel = 11;
    public float hoverSpawnPercent = 5;
    public float hoverDelay_before = 4;
    public float hoverDelay_after = 1;

    public int waveNumber = 1;
    public int maxWaveCount = 10;

    void Awake()
    {
        instance = this;
    }
    private void OnEnable()
    {
        waveText.text = string.Empty;
        waveNumber = 1;
        planeSpawned = true;
        hoverSpawned = true;
        hoverInGame = false;
        maxWaveCount = 10;
        currentCount = 0;

        // Players who have unlocked the hovercraft get a 20% plane chance, others 10%; the
        // serialized default is overwritten.
        if(SaveManager.Instance.state.playerLevel < hoverSpawnLevel)
        {
            planeSpawnPercent = 10;
        }
        else
        {
            planeSpawnPercent = 20;
        }
        // The wave label starts the Spawn chain, while the other two coroutines unlock planes and
        // hovercraft after their random delays.
        StartCoroutine(DisplayWaveNumber());
        StartCoroutine(EnablePlaneSpawn());
        StartCoroutine(EnableHoverSpawn());
    }

    IEnumerator Spawn()
    {
        // Once the game is won the chain ends here, because no further Spawn or DisplayWaveNumber
        // is started.
        if (InGameObjectives.instance.gameWin)
        {
            yield break;
        }

        yield return new WaitForSeconds(.5f);

        if(!TankHealth.instance.isDead && !hoverInGame)
        {

            //if hover is unlocked
            if(SaveManager.Instance.state.playerLevel >= hoverSpawnLevel)
            {
                // The integer Random.Range excludes its maximum, so this is 1 to 99. With
                // hoverSpawnPercent 5 and planeSpawnPercent 20, a roll of 3 gives a hovercraft if
                // one is allowed and otherwise falls to the plane test. A roll of 15 gives a plane
                // if one is allowed, and 50 gives a helicopter.
                int probability = Random.Range(1, 100);

                //if the probability is < hoverSpawnPercent just spawn the hover
                if (probability <= hoverSpawnPercent && !hoverSpawned && currentCount < 7)
                {
                    // Set before the wait, so this Spawn cannot end the wave and later Spawns
                    // place nothing until HoverDestroyed clears it.
                    hoverInGame = true;

                    yield return new WaitForSeconds(hoverDelay_before);
                    // Checked again after the delay because the game may have been won or the tank
                    // lost in the meantime.
                    if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
                    {
                        yield break;
                    }

                    ObjectsPooler.instance.InstantiatePooledObject("EnemyHoverCraft", new Vector3(0, 67, 90), Quaternion.identity);
                    yield return new WaitForSeconds(hoverDelay_after);
                    hoverSpawned = true;
                }
                else if (probability <= planeSpawnPercent && !planeSpawned)
                {
                    yield return new WaitForSeconds(spawnDelay_before);
                    if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
                    {
                        yield break;
                    }
                    ObjectsPooler.instance.InstantiatePooledObject("EnemyPlane", sp[0].transform.position, sp[0].transform.rotation);
                    yield return new WaitForSeconds(spawnDelay_after);
                    planeSpawned = true;
                    // Restarts the cooldown, so planes recur on their own; a hovercraft instead
                    // waits for HoverDestroyed.
                    StartCoroutine(EnablePlaneSpawn());
                }
                else
                {
                    int rand = Random.Range(0, sp.Length);
                    GameObject g = ObjectsPooler.instance.InstantiatePooledObject("EnemyHeli", sp[rand].transform.position, sp[rand].transform.rotation);
                    // The heli is told which spawn point it came from; its ParaSpawner passes this
                    // index on to ParaEnemy.heliSpawnPt, where it sets when chutes open.
                    g.GetComponent<ParaSpawner>().spawnPt = rand;
                }

            }
            //if plane is unlocked
            else if(SaveManager.Instance.state.playerLevel >= planeSpawnLevel)
            {
                int probability = Random.Range(1, 100);
                //if the probability is < planeSpawnPercent just spawn the plane
                if (probability <= planeSpawnPercent && !planeSpawned)
                {
                    yield return new WaitForSeconds(spawnDelay_before);
                    if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
                    {
                        yield break;
                    }
                    ObjectsPooler.instance.InstantiatePooledObject("EnemyPlane", sp[0].transform.position, sp[0].transform.rotation);
                    yield return new WaitForSeconds(spawnDelay_after);
                    planeSpawned = true;
                    StartCoroutine(EnablePlaneSpawn());
                }
                else
                {
                    int rand = Random.Range(0, sp.Length);
                    GameObject g = ObjectsPooler.instance.InstantiatePooledObject("EnemyHeli", sp[rand].transform.position, sp[rand].transform.rotation);
                    g.GetComponent<ParaSpawner>().spawnPt = rand;
                }
            }
            else
            {
                //random spawn enemy heli
                int rand = Random.Range(0, sp.Length);
                GameObject g = ObjectsPooler.instance.InstantiatePooledObject("EnemyHeli", sp[rand].transform.position, sp[rand].transform.rotation);
                g.GetComponent<ParaSpawner>().spawnPt = rand;
            }
        }
        
        // Counted even when the tank is dead or a hovercraft blocked spawning, so waves advance on
        // attempts rather than on enemies placed.
        currentCount++;

        //if currentCount reached maxWaveCount, start the next wave
        if (currentCount >= maxWaveCount && !hoverInGame)
        {
            currentCount = 0;
            maxWaveCount += 5;
            waveNumber++;

            //display wave count after a few seconds
            yield return new WaitForSeconds(Random.Range(4, 6));
            // The integer range above waits 4 or 5 seconds; DisplayWaveNumber then starts Spawn
            // again.
            StartCoroutine(DisplayWaveNumber());
        }
        else
        {
            //wait for few seconds 
            yield return new WaitForSeconds(Random.Range(minSpawnTime,maxSpawnTime));
            StartCoroutine(Spawn());
        }
    }

    IEnumerator DisplayWaveNumber()
    {
        waveAnim.SetTrigger("Wave");
        waveText.text = Localization.wave + " " + waveNumber;

        yield return new WaitForSeconds(2);
        waveText.text = string.Empty;
        StartCoroutine(Spawn());
    }

    IEnumerator EnablePlaneSpawn()
    {
        yield return new WaitForSeconds(Random.Range(minPlaneSpawnTimeDelay, maxPlaneSpawnDelay));
        planeSpawned = false;
    }

    /// <summary>
    /// Called from outside when the hovercraft is gone; it unblocks spawning and starts the
    /// cooldown before another hovercraft can appear.
    /// </summary>
    public void HoverDestroyed()
    {
        hoverInGame = false;
        StartCoroutine(EnableHoverSpawn());
    }

    IEnumerator EnableHoverSpawn()
    {
        yield return new WaitForSeconds(Random.Range(minHoverSpawnTimeDelay, maxHoverSpawnDelay));
        hoverSpawned = false;
    }
}
