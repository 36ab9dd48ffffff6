/*
 * Each time the hover is enabled, it gets full health, a full health bar and a cleared destroyed
 * flag. Three seconds later it starts a loop that re-schedules itself and drops paratroopers.
 * TakeDamage lowers health and redraws the bar. The first time health reaches zero, it starts the
 * explosion, the sound burst and a timed exit. Disabling stops every coroutine, so the same object
 * can be reused by enabling it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyHover : MonoBehaviour {




    [Header("Health")]
    public float maxHealth = 20f;
    /// <summary>
    /// Refilled to maxHealth on every enable; TakeDamage does not clamp it, so it can go below
    /// zero.
    /// </summary>
    public float currentHealth;
    public Image healthBar;
    /// <summary>
    /// Latches the death sequence, so hits after health reaches zero don't start it again.
    /// </summary>
    public bool destroyed;


    /// <summary>
    /// Bounds, in seconds, of the random pause before each paratrooper drop.
    /// </summary>
    public float minSpawnTime = 1f;
    public float maxSpawnTime = 2f;

    [Header("Spawn")]
    public Transform[] spawnPoints;

    [Header("Ref")]
    public ParticleSystem explosion;
    public Animator animator;

    // Use this for initialization
    void Start ()
    {
        
	}


    void OnEnable()
    {

        currentHealth = maxHealth;

        healthBar.fillAmount = 1f;

        destroyed = false;

        StartCoroutine(StartSpawningParatroopers());
    }


    public void TakeDamage(float value)
    {
        currentHealth -= value;


        if (currentHealth <= 0.0f)
        {
            if (!destroyed)
            {
                destroyed = true;
                explosion.Play();
                StartCoroutine(HoverExplosionSounds());
                StartCoroutine(OnDestroyed());
            }
        }

        // The fill is a ratio of max health, e.g. 5 damage from 20 leaves 15 / 20 = 0.75.
        healthBar.fillAmount = currentHealth / maxHealth;
    }



    IEnumerator StartSpawningParatroopers()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(SpawnParatroopers());

    }

    IEnumerator SpawnParatroopers()
    {

        yield return new WaitForSeconds(Random.Range(minSpawnTime, maxSpawnTime));

        // Once any condition fails, the loop ends for good; only a new OnEnable restarts it.
        if (currentHealth > 0 && !TankHealth.instance.isDead && !InGameObjectives.instance.gameWin)
        {
            // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
            // 1.
            GetComponent<ParaSpawner>().SelectParatrooperToSpawnByTime(spawnPoints[Random.Range(0, spawnPoints.Length)]);

            StartCoroutine(SpawnParatroopers());
        }

    }


    IEnumerator HoverExplosionSounds()
    {
        AudioManager.instance.vehicleExplosionSound.Play();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.vehicleExplosionSound.Play();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.vehicleExplosionSound.Play();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.vehicleExplosionSound.Play();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.vehicleExplosionSound.Play();
    }

    /// <summary>
    /// Over five seconds in all: leave after 1 s, report after 2 s, deactivate after 5 s.
    /// </summary>
    IEnumerator OnDestroyed()
    {
        yield return new WaitForSeconds(1.0f);
        animator.SetTrigger("Out");

        yield return new WaitForSeconds(1f);

        EnemySpawn.instance.HoverDestroyed();
        GameController.instance.AddHoverDestroyed();

        yield return new WaitForSeconds(3f);
        
        gameObject.SetActive(false);
    }


    void OnDisable()
    {
        // Cancels a pending spawn or destruction step, so a disabled hover neither spawns nor
        // reports again.
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
