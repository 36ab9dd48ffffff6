/*
 * One-hit shield: the first OnHitShield hides it and spawns a pooled "Shield" object at its pose
 * for 5 seconds. Later hits do nothing until OnEnable restores it.
 */
using UnityEngine;

public class EnemyShield : MonoBehaviour {

    public GameObject shield;

    private bool hasShield = true;

    void OnEnable()
    {
        hasShield = true;
        shield.SetActive(true);
    }

    public void OnHitShield()
    {

        if (!hasShield)
        {
            return;
        }

        hasShield = false;

        shield.SetActive(false);

        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Shield", shield.transform.position, shield.transform.rotation, 5f);
    }

}
