/*
 * Controls a falling supply crate. It drops at `fallingSpeed`, opens a parachute after a random
 * delay and then drifts down at a random slower speed. Shooting the parachute restores the fast
 * fall, and shooting the crate grants a gift at once; Landed grants one only if the parachute was
 * shot and the crate was not. SelectGift picks a gift number from the player level and power-up
 * counts, and GiveGift applies it a frame later and swaps the crate sprite for the gift sprite.
 * Disable hides the object three seconds after a shot or landing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class CratePara : MonoBehaviour
{
    public GameObject parachute;
    public Collider[] col;
    public GameObject paraCenter;
    public bool isParashuteShot;
    public bool isCrateShot;
    public float currentSpeed ;

    [Header("Gift")]
    public int bullets = 10;
    public int health = 10;
    public int shield = 1;
    public int spikes = 1;

    public SpriteRenderer crateImage;
    public GameObject giftGo;
    public GameObject TextGo;
    public SpriteRenderer giftImage;
    public Sprite[] giftSprites;
    public Text giftText;
    int giftNumber;

    public float minTimeOpenParashute = 0.4f;
    public float maxTimeOpenParashute = 1;
    public float fallingSpeed = 30;
    public float parashuteSpeed = 2;

    void OnEnable()
    {
        currentSpeed = fallingSpeed;
        parachute.SetActive(false);
        isParashuteShot = false;
        isCrateShot = false;
        crateImage.enabled = true;
        giftGo.SetActive(false);
        TextGo.SetActive(false);
        StartCoroutine(OpenParashute());
        col[0].enabled = true;
        col[1].enabled = true;
        // Set right after OpenParashute starts but before its delay ends, so the coroutine reads
        // this new value. The range is 6 to 16 units per second, against a default fall of 30.
        parashuteSpeed = Random.Range(6f, 16f);
    }
    void Update()
    {
        // Translate uses the object's own axes by default, so the crate moves along its local down
        // at `currentSpeed` per second.
        transform.Translate(Vector3.down * currentSpeed * Time.deltaTime);
    }
    public void ParachuteShot()
    {
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCloudSpread", paraCenter.transform.position, Quaternion.identity, 1);
        isParashuteShot = true;
        parachute.SetActive(false);
        col[0].enabled = false;
        col[1].enabled = true;
        // With the parachute gone the crate falls at full speed again until Landed sets the speed
        // to zero.
        currentSpeed = fallingSpeed;
        AudioManager.instance.parachuteHitSound.Play();
    }
    public void CrateShot()
    {
        parachute.SetActive(false);

        currentSpeed = fallingSpeed;
        isCrateShot = true;
        // The gift is chosen here at once, so a crate shot in mid-air pays out, and a later Landed
        // call skips the gift because `isCrateShot` is now set.
        SelectGift();
        StartCoroutine(Disable());
        AudioManager.instance.crateSound.Play();
    }
    /// <summary>
    /// A crate that lands still under its parachute gives no gift; only one whose parachute was
    /// shot away, and that was not shot itself, pays out on landing.
    /// </summary>
    public void Landed()
    {
        if (isParashuteShot && !isCrateShot)
        {
            SelectGift();
            ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("CartoonCrate", giftGo.transform.position, Quaternion.identity, 1);
            AudioManager.instance.crateSound.Play();
        }
        // Every landing stops motion, disables both colliders, shows the text and starts the
        // 3-second Disable, whether or not a gift was given.
        currentSpeed = 0f;
        parachute.SetActive(false);
        col[0].enabled = false;
        col[1].enabled = false;
        TextGo.SetActive(true);
        StartCoroutine(Disable());
    }
    void SelectGift()
    {
        // Integer Random.Range excludes its upper bound, and the numbers map as 2 health, 3
        // spikes, 4 shield. The pool is 2–4 when the shield level is reached and shields are not
        // full, 2–3 when only spikes qualify, and just 2 otherwise. Gift 1 (bullets) is never
        // picked here.
        if (SaveManager.Instance.state.playerLevel >= InGameButtons.instance.shieldLevel && TankManager.instance.shieldCount != TankManager.instance.maxShieldCount)
        {
            giftNumber = Random.Range(2, 5);
        }
        else if (SaveManager.Instance.state.playerLevel >= InGameButtons.instance.spikesLevel && TankManager.instance.spikeCount != TankManager.instance.maxSpikeCount)
        {
            giftNumber = Random.Range(2, 4);
        }
        else
        {
            giftNumber = Random.Range(2, 3);
        }
        StartCoroutine(GiveGift());
    }
    IEnumerator GiveGift()
    {
        yield return null;
        switch(giftNumber)
        {
            case 1:
                TankManager.instance.OnBullets();
                giftText.text = "+"+bullets;
                break;
            case 2:
                TankManager.instance.OnHealth();
                giftText.text = "+"+health;
                break;
            case 3:
                TankManager.instance.OnGiftSpikes();
                giftText.text = "+"+spikes;
                break;
            case 4:
                TankManager.instance.OnGiftShield();
                giftText.text = "+"+shield;
                break;
        }
        crateImage.enabled = false;
        // The sprite array is indexed by `giftNumber - 1`, so a shield gift (4) needs at least
        // four entries; for example, spikes (3) uses `giftSprites[2]`.
        giftImage.sprite = giftSprites[giftNumber-1];
        giftGo.SetActive(true);
    }
    IEnumerator OpenParashute()
    {
        yield return new WaitForSeconds(Random.Range(minTimeOpenParashute, maxTimeOpenParashute));

        // If the crate was shot before the delay ended, the parachute never opens and it keeps its
        // fast fall.
        if (!isCrateShot)
        {
            currentSpeed = parashuteSpeed;
            parachute.SetActive(true);
            col[0].enabled = true;
            col[1].enabled = true;
        }
    }
    IEnumerator Disable()
    {

        yield return new WaitForSeconds(3);

        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Restores speed, parachute and colliders and stops pending timers. The shot flags and
        // sprite state are cleared by OnEnable on the next activation.
        currentSpeed = fallingSpeed;
        parachute.SetActive(false);
        col[0].enabled = true;
        col[1].enabled = true;
        StopAllCoroutines();
    }
}
