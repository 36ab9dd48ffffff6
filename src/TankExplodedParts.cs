/*
 * Lets tank debris hit landed paratroopers: a 2D collision with an object tagged ParaEnemyLanded
 * calls that object's GroundedEnemy.OnHit.
 */
using UnityEngine;

public class TankExplodedParts : MonoBehaviour
{

    void Start()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "ParaEnemyLanded")
        {
            collision.gameObject.GetComponent<GroundedEnemy>().OnHit();
        }
    }
}
