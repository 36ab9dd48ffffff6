/*
 * Replaces the live tank with its destroyed version when OnDead is called. It shows the explosion
 * and wreck, spawns a ragdoll at the bunny's position and hides the bunny. It then gives the point
 * effector a random force between `minForce` and `maxForce`, starts game over, and deactivates
 * this object.
 */
using UnityEngine;

public class TankExplosion : MonoBehaviour
{
    public GameObject tankExploded;
    public GameObject explosion;
    public GameObject bunny;
    public GameObject bunnyRagdoll;

    [Header("PointEffector")]
    public PointEffector2D effector2D;
    public float minForce;
    public float maxForce;
    
	void Start()
	{

	}
    public void OnDead()
    {
        explosion.SetActive( true);
        tankExploded.SetActive(true);
        Instantiate(bunnyRagdoll, bunny.transform.position, Quaternion.identity);
        bunny.SetActive(false);
        effector2D.forceMagnitude = Random.Range(minForce,maxForce);
        GameOver.instance.OnGameOver();
        gameObject.SetActive(false);
    }
}
