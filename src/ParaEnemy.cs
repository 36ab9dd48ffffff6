/*
 * Drives one pooled paratrooper from its drop to its removal. OnEnable resets it to a fast fall
 * with the chute hidden and the collider off. OpenParashute then waits a time set by the enemy
 * type and heliSpawnPt before slowing it to a random chute speed and making it hittable. Shooting
 * the chute, or bringing health to zero, leaves a ragdoll and deactivates the object; Landed
 * instead spawns the landedEnemy prefab and reports the landing to GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParaEnemy : MonoBehaviour
{
    public Animator animator;
    public GameObject parashute;
    public Collider col;
    public GameObject ragdoll;
    public GameObject ragdollSpawnPt;
    public GameObject paraCenter;
    public GameObject landedEnemy;
    /// <summary>
    /// Read only after the first 0.1 s wait in OpenParashute, so a value set just after activation
    /// still chooses the opening time.
    /// </summary>
    public int heliSpawnPt;
    public bool isParashuteShot;

    public float minTimeOpenParashute = .4f;
    public float maxTimeOpenParashute = 1;
    public float currentSpeed;

    public float fallingSpeed = 30;
    public float parashuteSpeed = 2;
    public float minParaSpeed = 3;
    public float maxParaSpeed = 5;

    public ParaEnemyType paraEnemyType;

    public float maxHealth = 2;
    public float currentHealth;

    /// <summary>
    /// The collider stays off during the free fall, so the enemy cannot be hit before its chute
    /// opens.
    /// </summary>
    private void OnEnable()
    {
        currentSpeed = fallingSpeed;
        parashute.SetActive(false);
        isParashuteShot = false;
        StartCoroutine(OpenParashute());
        col.enabled = false;
        parashuteSpeed = Random.Range(minParaSpeed, maxParaSpeed);
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * currentSpeed * Time.deltaTime);
    }

    public void ParashuteShot()
    { 
        // Unlike ParatrooperShot, this makes no GameController call; it shows an effect, drops a
        // ragdoll and deactivates the object.
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCloudSpread", paraCenter.transform.position, Quaternion.identity, 1);

        isParashuteShot = true;

        parashute.SetActive(false);
        currentSpeed = fallingSpeed;

        //enemy is no longer a hitable object
        col.enabled = false;

        //spawn ragdoll
        GameObject r = Instantiate(ragdoll, ragdollSpawnPt.transform.position, Quaternion.identity);
        Destroy(r, 5);
        // Deactivating runs OnDisable, which turns the collider back on; OnEnable turns it off
        // again when the object is reused.
        gameObject.SetActive(false);

        //shield enemy
        if (paraEnemyType == ParaEnemyType.shield)
        {
            GetComponent<EnemyShield>().OnHitShield();
        }
    }

    public void ParatrooperShot(float damage)
    {
        // With maxHealth 2 and damage 1, a shield enemy's first hit leaves 1 and takes the shield
        // branch below. The second hit reaches 0 and awards the type's points, then plays the
        // normal hit sound, because the shield test needs health above 0.
        currentHealth -= damage;

        if(currentHealth <= 0)
        {
            isParashuteShot = true;

            parashute.SetActive(false);
            currentSpeed = fallingSpeed;

            //enemy is no longer a hitable object
            col.enabled = false;

            //spawn ragdoll
            GameObject r = Instantiate(ragdoll, ragdollSpawnPt.transform.position, Quaternion.identity);
            Destroy(r, 5);
            gameObject.SetActive(false);
            
            // Normal and shield types award the same paraEnemyShotSP; each other type has its own
            // value.
            if(paraEnemyType == ParaEnemyType.normal)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyShotSP);
            }
            if(paraEnemyType == ParaEnemyType.shield)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyShotSP);
            }
            if(paraEnemyType == ParaEnemyType.shooter)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyShooterShotSP);
            }
            if(paraEnemyType == ParaEnemyType.lowAltitude)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyLowAltitudeSP);
            }
            if(paraEnemyType == ParaEnemyType.machinegun)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyMachineGunSP);
            }
            if(paraEnemyType == ParaEnemyType.ninjaLowAltitude)
            {
                GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyNinjaLowAltitudeSP);
            }
            GameController.instance.UpdateText();
        }

        // Health above 0 and below maximum means a shield enemy was hit but not killed, which also
        // awards paraEnemyShieldSP.
        if(paraEnemyType == ParaEnemyType.shield && currentHealth > 0 && currentHealth < maxHealth)
        {
            GetComponent<EnemyShield>().OnHitShield();
            GameController.instance.AddParaEnemyShot(GameController.instance.paraEnemyShieldSP);
            AudioManager.instance.parafoxShieldHitSound.Play();
        }
        else
        {
            AudioManager.instance.parafoxHitSound.Play();
        }
    }

    public void Landed()
    {
        //if parashute is shot no need to create landed enemy
        if (isParashuteShot)
        {
            StartCoroutine(Disable());
            return;
        }

        currentSpeed = 0;
        parashute.SetActive(false);
        col.enabled = false;
        GameController.instance.AddEnemyLanded();
        AudioManager.instance.parafoxLandSound.Play();

        //create standing enemy
        Instantiate(landedEnemy, transform.position, transform.rotation);
        gameObject.SetActive(false);
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }

    IEnumerator OpenParashute()
    {
        // Opening times from activation: the normal path from spawn point 0 opens at 0.45 to 0.5
        // s, from point 1 at 0.25 to 0.3 s, and from any other point at 0.1 s. lowAltitude opens
        // at 0.75 to 0.8 s from point 0, otherwise 0.55 to 0.6 s; ninjaLowAltitude at 1.05 to 1.1
        // s, otherwise 0.85 to 0.9 s.
        yield return new WaitForSeconds(0.1f);
        if (paraEnemyType == ParaEnemyType.ninjaLowAltitude)
        {
            //random time duration for ninja to open parashute 
            if (heliSpawnPt == 0)
            {
                yield return new WaitForSeconds(Random.Range(0.95f, 1f));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(0.75f, 0.8f));
            }

            currentSpeed = parashuteSpeed;
            parashute.SetActive(true);
            col.enabled = true;
            // The null check lets types without an Animator open their chute without the trigger.
            if(animator != null)
            {
                animator.SetTrigger("ParaOpen");
            }
        }
        else if(paraEnemyType == ParaEnemyType.lowAltitude)
        {
            //random time duration to open parashute 
            if (heliSpawnPt == 0)
            {
                yield return new WaitForSeconds(Random.Range(0.65f, 0.7f));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(0.45f, 0.5f));
            }

            currentSpeed = parashuteSpeed;
            parashute.SetActive(true);
            col.enabled = true;
            if (animator != null)
            {
                animator.SetTrigger("ParaOpen");
            }
        }
        else
        {
            //random time duration to open parashute 
            if (heliSpawnPt == 0)
            {
                yield return new WaitForSeconds(Random.Range(0.35f, 0.4f));
            }
            else if(heliSpawnPt == 1)
            {
                yield return new WaitForSeconds(Random.Range(0.15f, 0.2f));
            }

            currentSpeed = parashuteSpeed;
            parashute.SetActive(true);
            col.enabled = true;
            if (animator != null)
            {
                animator.SetTrigger("ParaOpen");
            }
        }
    }

    private void OnDisable()
    {
        currentSpeed = fallingSpeed;
        parashute.SetActive(false);
        col.enabled = true;
        // Stopping coroutines cancels a pending chute opening or delayed Disable, so a reused
        // object does not act on old timers.
        StopAllCoroutines();
    }
}

/// <summary>
/// Selects the chute timing in OpenParashute and the points awarded in ParatrooperShot.
/// </summary>
public enum ParaEnemyType
{
    normal,
    shield,
    shooter,
    lowAltitude,
    machinegun,
    ninjaLowAltitude
}
