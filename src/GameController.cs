/*
 * Tracks the score and play statistics for one round, and drives the floating score and combo
 * popups. Other scripts call the public Add methods as hits, misses, landings and spike kills
 * happen. Each Add method returns early once the game is won or the tank is dead, bumps its
 * counters and score, and then refreshes the score texts. Enemies that reach the ground stack on
 * stand points under one parent, and the tank dies when the stack reaches maxStandingEnemy. Reset
 * runs on the first frame, on every enable and on disable, so each round starts from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake, which other scripts use to reach these counters; if
    /// several copies exist, the last one to wake wins.
    /// </summary>
    public static GameController instance;
    //STATS: Shots
    [Header ("STATS: Shots")]
    public int helicoptorShot;
    public int planeShot;
    public int parashuteShot;
    public int paraEnemyShot;
    public int paratroopersKilled;
    public int paraEnemyUsingSpikes;
    public int planeBombShot;
    [HideInInspector]
    public int paraEnemyBulletShot;
    public int hoverDestroyed;
    //STATS: Bullets
    [Header ("STATS: Bullets")]
    [HideInInspector]
    public int bulletsHit;
    [HideInInspector]
    public int bulletsHitStreak;
    [HideInInspector]
    public int bulletsMissed;
    //STATS: Essential
    [Header ("STATS: Essential")]
    public float timer;
    public int score;
    //Grounded Enemy
    [Header ("Grounded Enemy")]
    [HideInInspector]
    public int enemyLanded;//landedEnemies no
    /// <summary>
    /// Count of enemies stacked at the hill. After AddStandingEnemy increments it, it also serves
    /// as the 1-based index of the stand point the new enemy uses.
    /// </summary>
    [HideInInspector]
    public int standingEnemyNo;
    //Gameobjects
    [Header ("Gameobjects")]
    public GameObject player;
    public GameObject standPoint;
    public Transform standingEnemiesParent;
    public Transform[] standPoints;
    public GameObject[] standingEnemyPrefabs;
    //User Interface
    [Header ("User Interface")]
    public Text timerText;
    public Text ingameScoreText;
    public Text pauseScoreText;
    public Text gameOverScoreText;
    public Text scorePlusText;
    public Text comboText;
    public Text comboStaticText;
    //CrateSpawn
    [Header ("CrateSpawn")]
    public bool canSpawnCrate;
    /// <summary>
    /// Holds the running fade coroutine so that the next score popup can stop it before the fade
    /// hides the new value.
    /// </summary>
    private IEnumerator scoreCoroutine;
    private IEnumerator comboCoroutine;
    //To check how many times gameobject is enabled
    public int gameCount;
    //Score Points
    [Header ("Score Points")]
    public int parachuteShotSP = 5;
    public int paraEnemyShotSP = 10;
    public int paraEnemyShieldSP = 5;
    public int paraEnemyShooterShotSP = 15;
    public int paraEnemyLowAltitudeSP = 20;
    public int paraEnemyMachineGunSP = 25;
    public int paraEnemyNinjaLowAltitudeSP = 30;
    public int helicoptorShotSP = 10;
    public int planeShotSP = 50;
    public int planeBombShotSP = 100;
    public int hoverShotSP = 3;
    public int perCombo = 2;
    [HideInInspector]
    public float accuracy = 100f;
    [HideInInspector]
    public int maxStandingEnemy = 3;
    public float minTimeBetweenSpawn = 10f;
    [Header ("Speed")]
    public float gameSpeed = 2f;//In-game moving speed

    void Awake ()
    {
        instance = this;
    }

    /// <summary>
    /// Waits one frame before resetting, so the reset and text refresh happen after the first frame
    /// rather than during startup.
    /// </summary>
    IEnumerator Start ()
    {
        yield return null;
        gameCount = 0;
        Reset ();
        UpdateText ();
    }

    void OnEnable ()
    {
        gameCount++;
        // Without a SaveManager, the tutorial check and the reset are skipped for this enable,
        // though gameCount has already been bumped.
        if (SaveManager.Instance == null)
            return;
        if (SaveManager.Instance.state.playerLevel == 1 && UIManager.instance.gameState == GameState.InGame)
        {
            // Freezing time here stops the timer, spawns and coroutines until OnClickSkipPlay sets
            // timeScale back to 1.
            Time.timeScale = 0f;
            TutorialManager.instance.OnTutorialOpen ();
        }
        Reset ();
        UpdateText ();
    }

    void Update ()
    {
        UpdateTimer ();
    }

    void UpdateTimer ()
    {
        // The clock stops once the tank is dead or the level is won, so the shown time stays at
        // the final value.
        if (TankHealth.instance == null)
        {
            return;
        }
        if (TankHealth.instance.isDead || InGameObjectives.instance.gameWin)
        {
            return;
        }
        timer += Time.deltaTime;
        // Example: with timer at 125.7, minutes is 2 and seconds is 5, which shows as "02:05"
        // after the localized time label.
        int minutes = (int)(timer / 60.0f);
        int seconds = (int)(timer % 60.0f);
        //UpdateTimer
        timerText.text = "<color=#00C800FF>" + Localization.time + "</color> " + "<color=#ffffffff>" + minutes.ToString ("00") + ":" + seconds.ToString ("00") + "</color>";
    }

    public void AddHelicoptorShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        // Each hit handler follows the same order: bump the kind counter, count a hit, extend the
        // streak, add that kind's points, show a +points popup, then show the combo, which needs a
        // streak of at least 2.
        helicoptorShot++;
        UpdateText ();
        bulletsHit++;
        bulletsHitStreak++;
        score += helicoptorShotSP;
        StartCoroutine (DisplayScorePlusText (helicoptorShotSP));
        ShowCombo (bulletsHitStreak);
        UpdateText ();
    }

    public void AddPlaneShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        planeShot++;
        UpdateText ();
        bulletsHit++;
        bulletsHitStreak++;
        score += planeShotSP;
        StartCoroutine (DisplayScorePlusText (planeShotSP));
        ShowCombo (bulletsHitStreak);
        UpdateText ();
    }

    public void AddHoverShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        // A hover hit only scores. It adds no hit, no streak and no counter, so it does not change
        // accuracy or combos.
        score += hoverShotSP;
        StartCoroutine (DisplayScorePlusText (hoverShotSP));
        UpdateText ();
    }

    public void AddHoverDestroyed ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        hoverDestroyed++;
        UpdateText ();
    }

    public void AddPlaneBulletShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        // A plane bomb hit uses the bomb point value, here 100 by default, and counts toward the
        // streak and accuracy.
        score += planeBombShotSP;
        bulletsHit++;
        bulletsHitStreak++;
        planeBombShot++;
        UpdateText ();
        StartCoroutine (DisplayScorePlusText (planeBombShotSP));
        ShowCombo (bulletsHitStreak);
    }

    public void AddParaEnemyBulletShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        // Counts as a hit for accuracy but adds no points and no streak.
        paraEnemyBulletShot++;
        bulletsHit++;
        UpdateText ();
    }

    public void AddParashuteShot ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        parashuteShot++;
        paratroopersKilled++;
        bulletsHit++;
        bulletsHitStreak++;
        score += parachuteShotSP;
        StartCoroutine (DisplayScorePlusText (parachuteShotSP));
        ShowCombo (bulletsHitStreak);
        UpdateText ();
    }

    //Spikes
    public void AddKillUsingSpikes (int value)
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        paraEnemyShot += value;
        paratroopersKilled += value;
        paraEnemyUsingSpikes += value;
        // Score scales with the number of enemies killed at once. Example: 3 spiked enemies at 10
        // points each add 30. No bullet hit or streak is counted.
        score += paraEnemyShotSP * value;
        StartCoroutine (DisplayScorePlusText (paraEnemyShotSP));
        UpdateText ();
    }

    //for enemies with AI
    public void AddParaEnemyShot (int value)
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        paraEnemyShot++;
        paratroopersKilled++;
        bulletsHit++;
        bulletsHitStreak++;
        // Here value is the points awarded, chosen by the caller per enemy type, not a count. The
        // kill counters still rise by exactly one.
        score += value;
        StartCoroutine (DisplayScorePlusText (value));
        ShowCombo (bulletsHitStreak);
        UpdateText ();
    }

    public void ShowCombo (int value)
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        // The threshold checks the field bulletsHitStreak, not the argument, while the argument is
        // the number shown as the multiplier.
        if (bulletsHitStreak < 2) //if less than 2 then return
        {
            return;
        }
        else
            StartCoroutine (DisplayComboText (value));
    }

    public void BulletsHitCombo ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        if (bulletsHitStreak < 2) //if less than 2 then return, just in case error 
        {
            return;
        }
        else
        {
            // Cashes in the streak. Example: a streak of 4 with perCombo 2 adds 8 points and shows
            // +8, then the streak starts over at 0.
            score += perCombo * bulletsHitStreak;
            StartCoroutine (DisplayScorePlusText (perCombo * bulletsHitStreak));
            bulletsHitStreak = 0;
            UpdateText ();
        }
    }

    public void AddBulletMissed ()
    {
        if (InGameObjectives.instance.gameWin || TankHealth.instance.isDead)
        {
            return;
        }
        bulletsMissed++;
        // Each miss costs 2 points, and the score is clamped so it never goes below 0.
        score -= 2;
        if (score <= 0)
        {
            score = 0;
        }
        UpdateText ();
        StartCoroutine (DisplayScoreMinusText (2));
    }

    public void AddEnemyLanded ()
    {
        enemyLanded++;
        UpdateText ();
    }

    public void AddStandingEnemy (int enemyType)
    {
        standingEnemyNo++;
        // UpdateStandingEnemies needs the incremented count, since it picks the stand point and
        // decides whether this enemy fills the stack.
        UpdateStandingEnemies (enemyType);
        // The spikes tutorial appears only if it hasn't been seen, spikes are unlocked at this
        // level, and the stack is not yet full.
        if (!SaveManager.Instance.state.spikesTutorial && SaveManager.Instance.state.playerLevel >= InGameButtons.instance.spikesLevel && standingEnemyNo < maxStandingEnemy)
        {
            //Spikes Tutorial
            InGameTutorialManager.instance.ShowSpikesTutorial ();
        }
    }

    public void UpdateText ()
    {
        if ((bulletsHit + bulletsMissed) != 0)
        {
            // Example: 8 hits and 2 misses give 8 / 10 * 100 = 80. The float cast keeps the
            // division from truncating to 0.
            accuracy = (bulletsHit / (float)(bulletsHit + bulletsMissed)) * 100;
        }
        else
        {
            accuracy = 0;
        }
        ingameScoreText.text = score.ToString ();
        pauseScoreText.text = score.ToString ();
        gameOverScoreText.text = score.ToString ();
    }

    public void Reset ()
    {
        // If scorePlusText isn't assigned, nothing at all is reset, including score and timer.
        if (scorePlusText == null)
        {
            return;
        }
        helicoptorShot = 0;
        planeShot = 0;
        parashuteShot = 0;
        paraEnemyShot = 0;
        paratroopersKilled = 0;
        paraEnemyUsingSpikes = 0;
        planeBombShot = 0;
        paraEnemyBulletShot = 0;
        hoverDestroyed = 0;
        bulletsHit = 0;
        bulletsHitStreak = 0;
        bulletsMissed = 0;
        enemyLanded = 0;
        standingEnemyNo = 0;
        canSpawnCrate = true;
        if (TankManager.instance != null)
        {
            maxStandingEnemy = TankManager.instance.maxStandingEnemy;
        }
        accuracy = 100;
        timer = 0;
        score = 0;
        UpdateText ();
        ResetStandingEnemies ();
        // Makes the score and combo popups fully transparent, so no leftover popup shows at the
        // start of a round.
        scorePlusText.color = new Color (0, 0, 0, 0);
        comboText.color = new Color (0, 0, 0, 0);
        comboStaticText.color = new Color (0, 0, 0, 0);
    }

    public void ResetStandingEnemies ()
    {
        // Clears every stacked enemy under the parent and zeroes the count, so the next landing
        // starts again at the first stand point.
        foreach (Transform enemy in standingEnemiesParent)
            Destroy (enemy.gameObject);
        standingEnemyNo = 0;
    }

    public void SpikeHitStandingEnemies ()
    {
        foreach (Transform enemy in standingEnemiesParent)
            enemy.GetComponent<EnemyNearHill> ().OnHit ();
        // Credits one spike kill per stacked enemy before zeroing the count. Doing it in the other
        // order would credit nothing.
        AddKillUsingSpikes (standingEnemyNo);
        standingEnemyNo = 0;
    }

    public void UpdateStandingEnemies (int enemyType)
    {
        // Both indexes are 1-based. enemyType 1 uses the first prefab, and the first stacked enemy
        // (standingEnemyNo 1) goes to standPoints[0].
        GameObject enemyGo = Instantiate (standingEnemyPrefabs[enemyType - 1], standPoints[standingEnemyNo - 1].position, Quaternion.identity);
        enemyGo.transform.SetParent (standingEnemiesParent);
        enemyGo.transform.localScale = new Vector3 (13.2f, 13.2f, 1f);
        // Only the enemy that fills the last slot is marked as the top one. With maxStandingEnemy
        // 3, that is the third to land, and it also kills the tank below.
        if (standingEnemyNo == maxStandingEnemy)
        {
            enemyGo.GetComponent<EnemyNearHill> ().topEnemy = true;
        }
        else
        {
            enemyGo.GetComponent<EnemyNearHill> ().topEnemy = false;
        }
        if (standingEnemyNo == maxStandingEnemy && !TankHealth.instance.isDead)
        {
            TankHealth.instance.OnDead();
        }
    }

    //On Click Skip Play (Tutorial Btn)
    public void OnClickSkipPlay ()
    {
        // Undoes the pause set in OnEnable for the level 1 tutorial.
        Time.timeScale = 1f;
        TutorialManager.instance.OnClosePanel ();
    }

    public void DisplayPlusScoreText (int value)
    {
        StartCoroutine (DisplayScorePlusText (value));
    }

    IEnumerator DisplayScorePlusText (int value)
    {
        // Stopping the previous fade keeps an older popup's fade from clearing this new value
        // partway through.
        if (scoreCoroutine != null)
        {
            StopCoroutine (scoreCoroutine);
        }
        scorePlusText.color = Color.gray;
        scorePlusText.text = "+" + value.ToString ();
        yield return new WaitForSeconds (0.1f);
        scoreCoroutine = DisplayScoreTextFade ();
        StartCoroutine (scoreCoroutine);
    }

    IEnumerator DisplayScoreMinusText (int value)
    {
        if (scoreCoroutine != null)
        {
            StopCoroutine (scoreCoroutine);
        }
        scorePlusText.color = Color.gray;
        scorePlusText.text = "-" + value.ToString ();
        yield return new WaitForSeconds (0.1f);
        scoreCoroutine = DisplayScoreTextFade ();
        StartCoroutine (scoreCoroutine);
    }

    IEnumerator DisplayScoreTextFade ()
    {
        // The popup stays gray for 0.1 + 1.2 seconds of scaled time, then fades to clear over
        // about one more second.
        yield return new WaitForSeconds (1.2f);
        scorePlusText.color = new Color (0, 0, 0, 0);
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime;
            scorePlusText.color = Color.Lerp (Color.gray, new Color (0, 0, 0, 0), t / 1f);
            yield return null;
        }
    }

    IEnumerator DisplayComboText (int value)
    {
        if (comboCoroutine != null)
        {
            StopCoroutine (comboCoroutine);
        }
        // Both combo labels become opaque dark gray, then fade out after 0.1 seconds.
        comboText.color = new Color (0.2f, 0.2f, 0.2f, 1);
        comboStaticText.color = new Color (0.2f, 0.2f, 0.2f, 1);
        comboText.text = value.ToString () + "x";
        yield return new WaitForSeconds (0.1f);
        comboCoroutine = DisplayComboTextFade ();
        StartCoroutine (comboCoroutine);
    }

    IEnumerator DisplayComboTextFade ()
    {
        comboText.color = new Color (0, 0, 0, 0);
        comboStaticText.color = new Color (0, 0, 0, 0);
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime;
            comboText.color = Color.Lerp (new Color (0.2f, 0.2f, 0.2f, 1f), new Color (0, 0, 0, 0), t / 1f);
            comboStaticText.color = Color.Lerp (new Color (0.2f, 0.2f, 0.2f, 1f), new Color (0, 0, 0, 0), t / 1f);
            yield return null;
        }
    }

    //Re-Enable CrateSpawn
    public void ReEnableCrateSpawn ()
    {
        StartCoroutine (ReEnableCrateSpawnCoroutine ());
    }

    IEnumerator ReEnableCrateSpawnCoroutine ()
    {
        // Blocks crate spawns for minTimeBetweenSpawn seconds of scaled time. A second call while
        // one is waiting starts another timer, and the first to finish sets it back to true.
        canSpawnCrate = false;
        yield return new WaitForSeconds (minTimeBetweenSpawn);
        canSpawnCrate = true;
    }

    void OnDisable ()
    {
        // Clearing on disable means counters and stacked enemies never carry over into the next
        // enable.
        Reset ();
    }
}
