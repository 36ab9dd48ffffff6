/*
 * Holds the tank's health. OnEnable loads the maximum from saved state, refills health and
 * re-enables the listed components. Enemy bullets entering the trigger deal their `damage` value,
 * spawn an effect and are deactivated. TakeDamage does nothing while TankManager reports a shield,
 * and at zero health it calls BulletsHealth.OnClickHealth rather than dying directly. OnDead is
 * the separate step that marks death, disables the components and triggers the explosion.
 */
using UnityEngine;

public class TankHealth : MonoBehaviour
{
    public static TankHealth instance;
    void Awake()
    {
        instance = this;
    }
    public Behaviour[] components;
    public bool isDead;
    public float currentHealth;
    public float maxHealth = 100;

    void OnEnable()
    {
        for (int i = 0; i < components.Length; i++)
        {
            components[i].enabled = true;
        }
        isDead = false;
        maxHealth = SaveManager.Instance.state.health;
        currentHealth = maxHealth;
        SetHealthUI();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag=="EnemyPlaneBullet")
        {
            TakeDamage(col.GetComponent<EnemyBullet>().damage);

            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSparkBomb", col.transform.position, Quaternion.identity, 0.5f);
            col.gameObject.SetActive(false);
            AudioManager.instance.bombExplosionSound.Play();
        }
        if (col.tag == "ParaEnemyBullet")
        {
            TakeDamage(col.GetComponent<EnemyBullet>().damage);

            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSpark", col.transform.position, Quaternion.identity, 0.5f);
            col.gameObject.SetActive(false);
            AudioManager.instance.bulletHitTankSound.Play();
        }
    }
    public void TakeDamage(float v)
    {
        // A shielded tank takes no damage and gets no hit flash, since the return comes before
        // OnHit.
        if (TankManager.instance.isShielded)
            return;
        currentHealth -= v;
        // The `!isDead` guard stops a tank already marked dead from triggering the handoff again,
        // and the clamp to 0 keeps the display from going negative.
        if(currentHealth<=0 && !isDead)
        {
            currentHealth = 0;
            BulletsHealth.instance.OnClickHealth();
        }
        TankManager.instance.OnHit();
        SetHealthUI();
    }
    public void SetHealthUI()
    {
        TankManager.instance.healthText.text = currentHealth.ToString("f0");
        // Uses the same 0.75 scale as the bullet bar: 40 of 100 health fills 0.3.
        TankManager.instance.healthFillImage.fillAmount = (currentHealth / maxHealth) * 0.75f;
    }
    public void OnDead()
    {
        isDead = true;
        currentHealth = 0;
        SetHealthUI();
        TankManager.instance.OnTankDead();
        GetComponent<TankExplosion>().OnDead();
        AudioManager.instance.tankExplosionSound.Play();
        // Disabling the listed behaviours happens last, after the explosion and UI have been
        // handled.
        for(int i=0;i< components.Length;i++)
        {
            components[i].enabled = false;
        }
    }


}
