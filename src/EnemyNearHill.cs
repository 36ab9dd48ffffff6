/*
 * Sets which animator layer drives a hill-side enemy. Base Layer and OnLand are off; NearHill is
 * on, or RocketLaunch instead when topEnemy is set. When hit, the enemy swaps itself for a ragdoll
 * plus a pooled explosion.
 */
using UnityEngine;

public class EnemyNearHill : MonoBehaviour {



    public Animator animator;

    public GameObject ragdoll;

    /// <summary>
    /// Cleared in OnDisable, so a reused object needs it set again before it is enabled.
    /// </summary>
    public bool topEnemy;

    // Use this for initialization
    void Start ()
    {
        animator.SetLayerWeight(animator.GetLayerIndex("Base Layer"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("OnLand"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("NearHill"), 1);

        if (topEnemy)
        {
            animator.SetLayerWeight(animator.GetLayerIndex("NearHill"), 0);
            animator.SetLayerWeight(animator.GetLayerIndex("RocketLaunch"), 1);
        }

    }

    /// <summary>
    /// Runs on every activation, including the first one before Start, so layer weights are right
    /// even when the object comes back enabled.
    /// </summary>
    void OnEnable()
    {

        animator.SetLayerWeight(animator.GetLayerIndex("Base Layer"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("OnLand"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("NearHill"), 1);


        if (topEnemy)
        {
            animator.SetLayerWeight(animator.GetLayerIndex("NearHill"), 0);
            animator.SetLayerWeight(animator.GetLayerIndex("RocketLaunch"), 1);
        }
    }


    public void OnHit()
    {
        // The ragdoll is a separate object, so it outlives the enemy destroyed below and is
        // removed after five seconds.
        GameObject go = Instantiate(ragdoll, transform.position, Quaternion.identity);

        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("ExplosionOuch", transform.position, Quaternion.identity, 1.0f);

        Destroy(go, 5f);
        Destroy(gameObject);
        
    }

    void OnDisable()
    {
        topEnemy = false;
    }
}
