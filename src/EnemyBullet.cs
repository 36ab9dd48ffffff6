/*
 * Pooled projectile that homes on the player: each frame it turns toward the target and moves
 * forward at speed units per second. It deactivates itself after onTime seconds. OnEnable
 * re-targets the player and restarts that timer on every reuse, and the shooter sets damage.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet : MonoBehaviour {

    public Transform target;

    public float damage;

    public float speed = 100f;
    public float onTime = 5f;

    // Use this for initialization
    void Start () {

        target = GameController.instance.player.transform;
    }

    void OnEnable()
    {
        StartCoroutine(Disable());

        target = GameController.instance.player.transform;
    }

    // Update is called once per frame
    void Update ()
    {


        if (TankHealth.instance.isDead || InGameObjectives.instance.gameWin)
        {
            target = null;
        }


        transform.LookAt(target);

        transform.Translate(Vector3.forward * Time.deltaTime * speed);

    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(onTime);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Rotation is reset and the timer coroutine is stopped, so the next reuse from the pool
        // starts fresh.
        transform.localEulerAngles = Vector3.zero;
        StopAllCoroutines();
        
    }
}
