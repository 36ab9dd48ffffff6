/*
 * Keeps the scene's sound effect sources in one place and publishes itself through a static
 * reference in Awake. Other UI and game scripts play a sound by calling Play on one of these
 * fields through AudioManager.instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource buttonClickSound;
	public AudioSource tankShootSound;
	public AudioSource vehicleExplosionSound;
	public AudioSource parafoxHitSound;
	public AudioSource parafoxShieldHitSound;
	public AudioSource parachuteHitSound;
	public AudioSource parafoxFallImpactSound;
	public AudioSource parafoxLandSound;
	public AudioSource bombExplosionSound;
	public AudioSource bulletHitShieldSound;
	public AudioSource bulletHitTankSound;
	public AudioSource tankExplosionSound;
	public AudioSource objectiveCompleteSound;
	public AudioSource tankAutoAimSound;
	public AudioSource winStingSound;
	public AudioSource gameOverStingSound;
	public AudioSource purchaseSound;
	public AudioSource useShieldSound;
	public AudioSource parafoxSpikesDeathSound;
	public AudioSource crateSound;

	void Awake()
	{
		// Reads from other objects' Start or later come after this Awake, but a read from another
		// Awake may run first and find it unset.
		instance = this;
	}

	void Start()
	{
		
	}
}
