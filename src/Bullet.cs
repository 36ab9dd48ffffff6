/*
 * Drives a player bullet that is reused from a pool. On activation it flies along its local up
 * axis at `speed`. On a trigger hit it branches on the other collider's tag to damage or
 * deactivate the target, spawn a pooled effect, report the hit to GameController and play a sound.
 * If it hits nothing, a coroutine deactivates it after `onTime` seconds and reports that to
 * GameController. OnDisable clears rotation, velocity and coroutines so the object can be
 * activated again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody rb;
    public float speed;
    public float onTime = 5;

    private void OnEnable()
    {
        // Velocity is set on each enable, not once, so a reactivated bullet takes the direction of
        // whatever rotation it was given when spawned.
        rb.velocity = transform.up * speed;
        StartCoroutine(Disable());
    }

    /// <summary>
    /// The tag checks are separate ifs, not else-ifs, but a collider has a single tag, so at most
    /// one branch acts per call.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Parashute")
        {
            col.GetComponent<ParaEnemy>().ParashuteShot();
            gameObject.SetActive(false);
            GameController.instance.AddParashuteShot();
            AudioManager.instance.parachuteHitSound.Play();
        }

        if (col.tag == "EnemyHeli")
        {
            // Helicopters and planes are removed outright by deactivation, while hover enemies
            // below take 1 damage through their own TakeDamage.
            col.gameObject.SetActive(false);
            gameObject.SetActive(false);
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCloudSquare", transform.position, Quaternion.identity, 1);
            GameController.instance.AddHelicoptorShot();
            AudioManager.instance.vehicleExplosionSound.Play();
        }
        if (col.tag == "EnemyPlane")
        {
            col.gameObject.SetActive(false);
            gameObject.SetActive(false);
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCloudSquare", transform.position, Quaternion.identity, 1);
            GameController.instance.AddPlaneShot();
            AudioManager.instance.vehicleExplosionSound.Play();
        }
        if (col.tag == "EnemyHover")
        {
            col.GetComponent<EnemyHover>().TakeDamage(1);
            gameObject.SetActive(false);
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSpark", transform.position, Quaternion.identity, 0.5f);
            GameController.instance.AddHoverShot();
            AudioManager.instance.bulletHitTankSound.Play();
        }
        if (col.tag == "ParaEnemy")
        {
            gameObject.SetActive(false);
            // Health is read before ParatrooperShot(1) is applied. A value of 1 or less picks the
            // red spark and anything higher picks the plain one; for example, health 1 gives red
            // and health 3 gives plain.
            if (col.GetComponentInParent<ParaEnemy>().currentHealth <= 1)
            {
                ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSparkRed", transform.position, Quaternion.identity, 0.5f);
            }
            else
            {
                ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSpark", transform.position, Quaternion.identity, 0.5f);
            }
            col.GetComponentInParent<ParaEnemy>().ParatrooperShot(1);
        }
        if (col.tag == "EnemyPlaneBullet")
        {
            col.gameObject.SetActive(false);
            gameObject.SetActive(false);
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSparkBomb", transform.position, Quaternion.identity, 0.5f);
            GameController.instance.AddPlaneBulletShot();
            AudioManager.instance.bombExplosionSound.Play();
        }
        if (col.tag == "CrateParashute")
        {
            col.GetComponent<CratePara>().ParachuteShot();
            gameObject.SetActive(false);
        }
        if (col.tag == "Crate")
        {
            // A crate already shot ignores further bullets, and the return skips the deactivation,
            // so this bullet keeps flying.
            if (col.GetComponentInParent<CratePara>().isCrateShot)
                return;
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCrate", transform.position, Quaternion.identity, 1);
            col.GetComponentInParent<CratePara>().CrateShot();
            gameObject.SetActive(false);
        }
    }
    IEnumerator Disable()
    {
        // If the bullet hits something first, OnDisable stops this coroutine, so BulletsHitCombo
        // is called only for bullets that run out their time.
        yield return new WaitForSeconds(onTime);
        GameController.instance.BulletsHitCombo();
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Resets transform and velocity and cancels a pending Disable timer, so the next
        // activation starts from a known state.
        transform.localEulerAngles = Vector3.zero;
        rb.velocity = Vector3.zero;
        StopAllCoroutines();
    }
}
