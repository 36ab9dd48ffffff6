/*
 * Absorbs enemy bullets at the shield without applying damage. Either enemy bullet tag spawns a
 * hit effect at the bullet, deactivates the bullet and plays the matching sound.
 */
using UnityEngine;

public class TankShield : MonoBehaviour
{

	void Start()
	{
		
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.tag=="EnemyPlaneBullet")
		{
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSparkBomb", col.transform.position, Quaternion.identity, 0.5f);
			col.gameObject.SetActive(false);
			AudioManager.instance.bombExplosionSound.Play();
		}
		if (col.tag == "ParaEnemyBullet")
		{
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonSpark", col.transform.position, Quaternion.identity, 0.5f);
			col.gameObject.SetActive(false);
			AudioManager.instance.bulletHitShieldSound.Play();
		}
	}
}
