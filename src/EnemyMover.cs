/*
 * Moves the object along its local right axis each frame and deactivates it after onTime seconds;
 * disabling resets its rotation and cancels the timer.
 */
using UnityEngine;
using System.Collections;

public class EnemyMover : MonoBehaviour
{
    public float speed = 10f;
    public float onTime = 10f;

    // Use this for initialization
    void OnEnable()
    {
        StartCoroutine(Disable());
    }


    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speed units per second.
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(onTime);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        transform.eulerAngles = Vector3.zero;
        StopAllCoroutines();
    }
}
