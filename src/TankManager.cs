/*
 * Manages the player's tank within a level. It loads platform height, shield and spike counts from
 * saved state, spawns the selected tank prefab at the spawn point for that height, and routes
 * screen taps to Shoot. Each shield or spike use spends one charge from both the runtime count and
 * saved state. Gifts of health, bullets and power-ups are clamped to their maximums. A hit-flash
 * image fades back after each hit, and OnTankDead stops every running coroutine and clears the
 * power-up flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class TankManager : MonoBehaviour
{
	public static TankManager instance;

	void Awake()
	{instance = this;}
	void Start()
	{
		SetValues();
		touchField.OnTapped += TankShoot;
	}
	public void TankShoot()
	{
		// Shoot.instance is set only once a Shoot component has awakened; until then, taps are
		// ignored.
		if (Shoot.instance==null)
			return;
		Shoot.instance.OnTappedShoot();
	}
	public void SetValues()
	{
		SetGroundElevation();
		SetSpikes();
		SetShield();
    }
	[Header("Tank Spawn")]
	public GameObject[] tankPrefab;
	public Transform[] tankSpawnPoints;
	public GameObject[] groundElevations;
	public int maxStandingEnemy;

	[Header("Tank Stats")]
	public Text bulletsRemainingText;
	public Image bulletsFillImage;
	public Text healthText;
	public Image healthFillImage;

	public Text shieldCountText;
	public Image shieldCountFillImage;
	public Image[] shieldBtnImgs;

	public Text spikesCountText;
	public Image spikesCountFillImage;
	public Image[] spikeBtnImgs;

	[Header("HitEffect")]
	public Image hitEffect;
	public Color[] hitColors;
	public bool isHit;

	public GameObject[] shields;
	public bool isShielded;
	public Animator[] anims;
	public bool isSpikes;
	public GameObject[] spikes;
	public GameObject ragdoll;
	GameObject spawnedTank;

	[Header("PowerUps")]
	public int maxShieldCount = 3;
	public int shieldCount = 3;
	public float shieldTime = 5f;


	public int maxSpikeCount = 3;
	public int spikeCount = 3;

	[Header("Tank Ground")]
	public int groundElevationHeight = 1;

	[Header("BuyItems")]
	public int health = 15;
	public int bullets = 20;

	[Header("Shoot")]
	public TouchField touchField;
	public void SetGroundElevation()
	{
		groundElevationHeight = SaveManager.Instance.state.platformLevel;
		for(int i=0;i< groundElevations.Length;i++)
		{
			groundElevations[i].SetActive(false);
		}
		// The saved platform level is used directly as an index, so it must be below
		// `groundElevations.Length`. The same index is used for the spawn points, shields and
		// animators. `maxStandingEnemy` is the level plus 3; for example, level 2 allows 5.
		groundElevations[groundElevationHeight].SetActive(true);
		maxStandingEnemy = groundElevationHeight + 3;
	}
	public void SpawnTank()
	{
		hitEffect.color = hitColors[0];
		OffShield();
		OffSpikes();
		UpdateCountText();
		isHit = false;
		// Position and scale both come from the spawn point for the current elevation, and the
		// tank is parented to this manager.
		spawnedTank = Instantiate(tankPrefab[SaveManager.Instance.state.tankSelected], tankSpawnPoints[groundElevationHeight].transform.position, Quaternion.identity);
		spawnedTank.transform.SetParent(transform);
		spawnedTank.transform.localScale = tankSpawnPoints[groundElevationHeight].localScale;
	}
	public void DestroyTank()
	{
		hitEffect.color = hitColors[0];
		Destroy(spawnedTank);
	}
	public void SetShield()
	{
		shieldCount = SaveManager.Instance.state.shieldCount;
		shieldTime = SaveManager.Instance.state.shieldTime;
		UpdateCountText();

	}
	public void OnShield()
	{
		// These guards mean a charge is spent only on a real activation: not while dead, after a
		// win, while a shield is already up, or with no charges left.
		if (TankHealth.instance.isDead || InGameObjectives.instance.gameWin || isShielded || shieldCount <= 0)
			return;

        if (!SaveManager.Instance.state.shieldTutorial)
        {
            if (InGameTutorialManager.instance.shieldPulsator.enabled)
            {
                InGameTutorialManager.instance.TutorialCompleted();
            }
        }

        AudioManager.instance.useShieldSound.Play();
		isShielded = true;
		shields[groundElevationHeight].SetActive(true);
		shieldCount--;
		UpdateCountText();
		anims[groundElevationHeight].SetTrigger("ShieldOn");

		SaveManager.Instance.state.shieldCount--;
		SaveManager.Instance.UpdateState();
		StartCoroutine(DisableShield());
	}
	IEnumerator DisableShield()
	{
		// The off animation starts 2.5 s before `shieldTime` and the shield ends 0.3 s before it;
		// with the default 5 s, that is at 2.5 s and 4.7 s.
		yield return new WaitForSeconds(shieldTime - 2.5f);
		anims[groundElevationHeight].SetTrigger("ShieldOff");
		yield return new WaitForSeconds(2.2f);
		OffShield();
	}
	public void OffShield()
	{
		isShielded = false;
		for (int i = 0; i < shields.Length; i++)
		{
			shields[i].SetActive(false);
		}
	}
	public void SetSpikes()
	{
		spikeCount = SaveManager.Instance.state.spikesCount;
		UpdateCountText();
	}
	public void OffSpikes()
	{
		// Covers `groundElevationHeight + 2` entries, for example 3 at level 1, so `spikes` must
		// hold at least that many.
		for (int i = 0; i < groundElevationHeight + 2; i++)
		{
			spikes[i].gameObject.SetActive(true);
		}
	}
	public void OnSpikes()
	{
		if (TankHealth.instance.isDead || InGameObjectives.instance.gameWin || isSpikes || spikeCount <= 0)
			return;

        if (!SaveManager.Instance.state.spikesTutorial)
        {
            if (InGameTutorialManager.instance.spikesPulsator.enabled)
            {
                InGameTutorialManager.instance.TutorialCompleted();
            }
        }


        isSpikes = true;
		for (int i = 0; i < groundElevationHeight + 2; i++)
		{
			spikes[i].GetComponent<Animator>().SetTrigger("Open");
		}
		spikeCount--;
		UpdateCountText();
		// The sound plays only when there are standing enemies, but SpikeHitStandingEnemies is
		// called either way.
		if (GameController.instance.standingEnemyNo > 0)
			AudioManager.instance.parafoxSpikesDeathSound.Play();
		GameController.instance.SpikeHitStandingEnemies();

		SaveManager.Instance.state.spikesCount--;
		SaveManager.Instance.UpdateState();
		StartCoroutine(DisableSpikes());
	}
	IEnumerator DisableSpikes()
	{
		yield return new WaitForSeconds(0.5f);
		// `isSpikes` blocks a repeat use for only 0.5 s; it does not reset the spike animators.
		isSpikes = false;
	}
	void UpdateCountText()
	{
		shieldCountText.text = shieldCount.ToString();
		spikesCountText.text = spikeCount.ToString();

		// Each counter uses the 0.75 scale: 2 of 3 shields gives 0.5.
		shieldCountFillImage.fillAmount = ((float)shieldCount / maxShieldCount) * 0.75f;
		spikesCountFillImage.fillAmount = ((float)spikeCount / maxSpikeCount) * 0.75f;

		// At zero charges the count text and both button images drop to 40% alpha with their
		// colour kept; any other count restores full alpha. Each button array needs at least two
		// entries.
		if (shieldCount == 0)
		{
			shieldCountText.color = new Color(shieldCountText.color.r, shieldCountText.color.g, shieldCountText.color.b, 0.4f);
			shieldBtnImgs[0].color = new Color(shieldBtnImgs[0].color.r, shieldBtnImgs[0].color.g, shieldBtnImgs[0].color.b, 0.4f);
			shieldBtnImgs[1].color = new Color(shieldBtnImgs[1].color.r, shieldBtnImgs[1].color.g, shieldBtnImgs[1].color.b, 0.4f);
		}
		else
		{
			shieldCountText.color = new Color(shieldCountText.color.r, shieldCountText.color.g, shieldCountText.color.b, 1);
			shieldBtnImgs[0].color = new Color(shieldBtnImgs[0].color.r, shieldBtnImgs[0].color.g, shieldBtnImgs[0].color.b, 1);
			shieldBtnImgs[1].color = new Color(shieldBtnImgs[1].color.r, shieldBtnImgs[1].color.g, shieldBtnImgs[1].color.b, 1);
		}
		if (spikeCount == 0)
		{
			spikesCountText.color = new Color(spikesCountText.color.r, spikesCountText.color.g, spikesCountText.color.b, 0.4f);
			spikeBtnImgs[0].color = new Color(spikeBtnImgs[0].color.r, spikeBtnImgs[0].color.g, spikeBtnImgs[0].color.b, 0.4f);
			spikeBtnImgs[1].color = new Color(spikeBtnImgs[1].color.r, spikeBtnImgs[1].color.g, spikeBtnImgs[1].color.b, 0.4f);
		}
		else
		{
			spikesCountText.color = new Color(spikesCountText.color.r, spikesCountText.color.g, spikesCountText.color.b, 1);
			spikeBtnImgs[0].color = new Color(spikeBtnImgs[0].color.r, spikeBtnImgs[0].color.g, spikeBtnImgs[0].color.b, 1);
			spikeBtnImgs[1].color = new Color(spikeBtnImgs[1].color.r, spikeBtnImgs[1].color.g, spikeBtnImgs[1].color.b, 1);
		}
	}
	public void OnGiftShield()
	{
		shieldCount++;
		// Gifts clamp at the maximum, and the saved count is overwritten with the clamped runtime
		// value.
		if (shieldCount > maxShieldCount)
			shieldCount = maxShieldCount;
		UpdateCountText();

		SaveManager.Instance.state.shieldCount = shieldCount;
		SaveManager.Instance.UpdateState();
	}
	public void OnGiftSpikes()
	{
		spikeCount++;
		if (spikeCount > maxSpikeCount)
			spikeCount = maxSpikeCount;
		UpdateCountText();

		SaveManager.Instance.state.spikesCount = spikeCount;
		SaveManager.Instance.UpdateState();
	}
	public void OnHealth()
	{
		// Adds `health` (15 by default) capped at `maxHealth`; for example, 90 of 100 becomes 100.
		TankHealth.instance.currentHealth += health;
		if (TankHealth.instance.currentHealth > TankHealth.instance.maxHealth)
		{
			TankHealth.instance.currentHealth = TankHealth.instance.maxHealth;
		}
		TankHealth.instance.SetHealthUI();
	}
	public void OnReviveHealth()
	{
		TankHealth.instance.currentHealth = TankHealth.instance.maxHealth;
		TankHealth.instance.SetHealthUI();
	}
	public void OnBullets()
	{
		// Lowers `bulletsFired` by the gift size but not below zero; for example, 35 fired with a
		// gift of 20 leaves 15, and 12 fired leaves 0.
		if (Shoot.instance.bulletsFired> bullets)
		{
			Shoot.instance.bulletsFired -= bullets;
		}
		else
			Shoot.instance.bulletsFired = 0;
		Shoot.instance.UpdateBulletCount();
	}
	public void OnRefillBullets()
	{
		Shoot.instance.bulletsFired = 0;
		Shoot.instance.UpdateBulletCount();
	}
	public void OnHit()
	{
		isHit = true;
		hitEffect.color = hitColors[1];
		StartCoroutine(OnHitCoroutine());
		// Each hit starts a new fade, so several fades can run at once.
		StartCoroutine(IsHitCoroutine());
	}
	IEnumerator IsHitCoroutine()
	{
		yield return new WaitForSeconds(0.2f);	
		isHit = false;
	}
	IEnumerator OnHitCoroutine()
	{
		var timer = 0f;
		var waitTime = 1f;
		while (timer < waitTime)
		{
			timer += Time.deltaTime;
			// Fades from the hit colour back to the normal one over one second. While `isHit` is
			// set (0.2 s after a hit) the timer keeps resetting, so the colour holds at the full
			// hit colour.
			hitEffect.color = Color.Lerp(hitColors[1], hitColors[0], timer / waitTime);
			if (isHit)
				timer = 0;

			yield return null;
		}
	}
	public void OnTankDead()
	{
		hitEffect.color = hitColors[0];
		// This stops the shield and spike timers and the hit fades that are still running.
		StopAllCoroutines();
		// These are reset by hand because the DisableSpikes and DisableShield coroutines that
		// would reset them were just stopped.
		isSpikes = false;
		OffShield();
	}
}
