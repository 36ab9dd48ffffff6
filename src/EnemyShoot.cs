/*
 * Fires pooled bullets at the player from turretEnd, at most maxBullets per enable and at least
 * fireRate seconds apart. A shot is fired only while spawnTriggered is set and the player is
 * alive. For para enemies, spawnTriggered follows whether the parachute is active; for plain
 * enemies this class never sets it true itself. Each shot flashes shotEffect for 0.1 seconds and
 * may show tutorials. OnEnable resets the counters so a pooled enemy can shoot again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyShoot : MonoBehaviour {
   


    public GameObject weapon;
    public GameObject turretEnd;
    public GameObject shotEffect;

    public Transform target;


    /// <summary>
    /// Minimum seconds between shots; timer accumulates Time.deltaTime and canFire turns true once
    /// timer reaches this value.
    /// </summary>
    public float fireRate = 0.3f;

    public float damage = 10f;

    public int bulletsFired;
    /// <summary>
    /// With the default of 1, the enemy fires a single shot per enable.
    /// </summary>
    public int maxBullets = 1;

    private float timer;

    private bool canFire;

    public bool spawnTriggered;

    public ParaEnemy paraEnemy;


    /* Enemy Type */
    public EnemyShooterType enemyShooterType;
            
    // Use this for initialization
    private void OnEnable()
    {       
        bulletsFired = 0;
        timer = 0f;
        // Starting with canFire true lets the first shot go out as soon as spawnTriggered is set,
        // without waiting a full fireRate.
        canFire = true;

        spawnTriggered = false;

        if (shotEffect != null)
            shotEffect.SetActive(false);


        target = GameController.instance.player.transform;
    }
   

    // Update is called once per frame
    void Update ()
    {
        

        if (weapon != null)
        {
            weapon.transform.LookAt(target);
        }

        timer += Time.deltaTime;

        if (timer >= fireRate)
        {
            canFire = true;
        }


        if (canFire)
        {
            if (spawnTriggered)
            {
                if (bulletsFired < maxBullets)
                {

                    if (!TankHealth.instance.isDead)
                    {
                        ShootBullet();
                        bulletsFired += 1;
                    }
                }
            }
        }

        


        // This runs after the firing check, so a change in the parachute state only affects firing
        // on the next frame.
        if (enemyShooterType == EnemyShooterType.paraEnemy)
        {
            if (paraEnemy.parashute.activeInHierarchy == true)
            {
                spawnTriggered = true;
            }

            else
            {
                spawnTriggered = false;
            }
        }
    }

    IEnumerator ShotEffect()
    {
        shotEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        shotEffect.SetActive(false);
    }

    public void ShootBullet()
    {

        if (shotEffect != null)
        {
            StartCoroutine(ShotEffect());
        }

        StartCoroutine(ShowTutorials());

        // Resetting the timer and clearing canFire starts the cooldown before the next shot.
        timer = 0f;
        canFire = false;

        if (enemyShooterType == EnemyShooterType.plainEnemy)
        {
            GameObject enemyBullet = ObjectsPooler.instance.InstantiatePooledObject("EnemyPlaneBullet", turretEnd.transform.position, Quaternion.identity);
            // The damage is copied onto the bullet on every shot because EnemyBullet does not set
            // it itself.
            enemyBullet.GetComponent<EnemyBullet>().damage = damage;
        }

        else if (enemyShooterType == EnemyShooterType.paraEnemy)
        {
            GameObject enemyBullet = ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyBullet", turretEnd.transform.position, Quaternion.identity);
            enemyBullet.GetComponent<EnemyBullet>().damage = damage;
        }
    }


    void OnDisable()
    {
        spawnTriggered = false;
    }

    IEnumerator ShowTutorials()
    {
        if (!SaveManager.Instance.state.healthTutorial)
        {
            InGameTutorialManager.instance.ShowHealthTutorial();
        }

        // Realtime wait, so the six seconds still pass while Time.timeScale is 0. The shield
        // tutorial then needs both an unseen tutorial and a player level at or above shieldLevel.
        yield return new WaitForSecondsRealtime(6f);

        if (!SaveManager.Instance.state.shieldTutorial && SaveManager.Instance.state.playerLevel >= InGameButtons.instance.shieldLevel)
        {
            InGameTutorialManager.instance.ShowShieldTutorial();
        }

    }
}

/// <summary>
/// Selects the pool key in ShootBullet: plainEnemy uses "EnemyPlaneBullet" and paraEnemy uses
/// "ParaEnemyBullet".
/// </summary>
public enum EnemyShooterType
{
    plainEnemy,
    paraEnemy
}
