/*
 * Fires the tank's bullets. Update counts time since the last shot and re-arms `canFire` once
 * `fireRate` seconds have passed and `bulletsFired` is below `maxBullets`. OnTappedShoot fires
 * only while armed. Each shot resets the timer, spawns a pooled bullet at the turret end with its
 * rotation, flashes a muzzle effect for 0.1 s, and triggers the animation and sound. Magazine size
 * and fire rate are loaded from saved state on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public static Shoot instance;
		
	public GameObject turretEnd;
    public GameObject shotEffect;
    public int maxBullets = 1000;
    public float fireRate = 1f;
    float timer;
    bool canFire;
    public Animator anim;
    public int bulletsFired;
    public int bulletsRemaining;
    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        shotEffect.SetActive(false);
        timer = 0;
        bulletsFired = 0;
        // Starting armed lets the first tap fire at once without waiting `fireRate`.
        canFire = true;

        maxBullets = SaveManager.Instance.state.bullets;
        fireRate = SaveManager.Instance.state.firerate;
        UpdateBulletCount();
    }
    void Update()
    {
        if (TutorialManager.instance.panel.activeInHierarchy)
            return;
        // While any of these hold, the timer does not advance, so the cooldown resumes where it
        // stopped.
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead || BulletsHealth.instance.timerOn)
            return;  
        timer += Time.deltaTime;
        if (timer >= fireRate)
        {
            if (bulletsFired < maxBullets)
            {
                canFire = true;
            }

        }
    }
    public void OnTappedShoot()
    {
        if (canFire)
            ShootBullet();
    }
    public void ShootBullet()
    { 
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
            return;
        StartCoroutine(ShotEffect());
        timer = 0f;
        canFire = false;

        ObjectsPooler.instance.InstantiatePooledObject("Bullet", turretEnd.transform.position, turretEnd.transform.rotation);
        anim.SetTrigger("Shot");
        AudioManager.instance.tankShootSound.Play();
    }
    IEnumerator ShotEffect()
    {
        shotEffect.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        shotEffect.SetActive(false);
    }
    public void UpdateBulletCount()
    {
        bulletsRemaining = maxBullets - bulletsFired;
        TankManager.instance.bulletsRemainingText.text = bulletsRemaining.ToString();
        // The fill is scaled by 0.75, so a full magazine fills three quarters of the image; for
        // example, 50 of 100 left gives 0.375.
        TankManager.instance.bulletsFillImage.fillAmount = ((float)bulletsRemaining / maxBullets) * 0.75f;
    }

}
