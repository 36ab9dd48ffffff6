/*
 * Ground trigger: tells landing paratroopers and crates they landed, and plays the impact sound
 * for ragdolls.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if(col.tag=="ParaEnemy")

			col.GetComponentInParent<ParaEnemy>().Landed();

		if(col.tag=="Crate")
			col.GetComponentInParent<CratePara>().Landed();

		if (col.tag == "EnemyRagdoll")
		{
			AudioManager.instance.parafoxFallImpactSound.Play();
		}
	}
}
