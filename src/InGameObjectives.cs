/*
 * Shows the current level's objectives, read from Objectives.instance.gameObjectives at the player
 * level saved in SaveManager. They appear as one row per nonzero target in three parallel UI sets:
 * in-game, pause and game-over. SetObjectives builds and counts the rows. CheckMission, called
 * every frame from Update, compares GameController's counters with the targets and rewrites the
 * rows; once every shown row is met, it sets gameWin and calls GameOver.instance.OnGameWin.
 * Completion flags sit in fixed per-type slots while rows are packed by position, so both methods
 * must walk the types in one order. Start and OnEnable run ResetMissions then SetObjectives;
 * CheckMission does nothing while objectives is still null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other code reaches this component through instance. It reads GameController, TankHealth,
/// AudioManager, Localization and GameOver through their static members with no null checks, so
/// those must exist while it runs.
/// </summary>
public class InGameObjectives : MonoBehaviour
{
    /// <summary>
    /// Set in Awake without checking for an existing one, so the last InGameObjectives to wake is
    /// the one other code reaches.
    /// </summary>
    public static InGameObjectives instance;

    /// <summary>
    /// Target table taken from Objectives.instance, where each entry is one level. It stays null
    /// until Start or OnEnable loads it, and CheckMission tests for that before doing anything.
    /// </summary>
    private GameObjectives[] objectives;
    /// <summary>
    /// Cached when objectives is loaded, so a change to the saved level takes effect only when
    /// Start or OnEnable reads it again.
    /// </summary>
    private int level;
    /// <summary>
    /// One slot per objective type, not per row: 0 killParatroopers, 1 surviveForTime, 2
    /// destroyHelicopters, 3 killUsingSpikes, 4 totalScore, 5 destroyBombs, 6 destroyPlanes, 7
    /// destroyHelicarriers. CheckMission sets a slot true, and only ResetMissions clears it.
    /// </summary>
    public bool[] objectivesCompleted;
    /// <summary>
    /// Same slot layout as objectivesCompleted. A true slot means the sound and row animation for
    /// that type have already played, so they fire once per ResetMissions however many frames the
    /// target stays met.
    /// </summary>
    public bool[] objsCompletedDisplayed;

    [Header("InGame")]
    public GameObject[] ingameObjectivesGo;
    public Text[] ingameObjectivesText;

    [Header("Status Sprites")]
    public Sprite[] ObjectiveStatusSprite;
    /// <summary>
    /// Row status sprites for the pause and game-over lists: SetObjectives puts index 0 on every
    /// shown row, and CheckMission swaps in index 1 once that row's target is met.
    /// </summary>
    public Sprite[] ObjectivesStatusSprite;

    [Header("Pause")]
    public Text pauseObjectiveText;
    public Image pausePanelTitleImage;
    public Text pausePanelTitleText;
    /// <summary>
    /// Parallel to pauseObjectivesImages and pauseObjectivesText by row index, as are the game-over
    /// arrays below. SetObjectives and CheckMission write the same row of every set together.
    /// </summary>
    public GameObject[] pauseObjectivesGo;
    public Image[] pauseObjectivesImages;
    public Text[] pauseObjectivesText;

    [Header("GameOver")]
    public Text gameOverObjectiveText;
    public Image gameOverPanelTitleImage;
    public Text gameOverPanelTitleText;
    public GameObject[] gameOverObjectivesGo;
    public Image[] gameOverObjectivesImages;
    public Text[] gameOverObjectivesText;

    [Header("Check Win")]
    public int totalObjectivesCount;
    /// <summary>
    /// Recounted from zero on every CheckMission pass, counting rows whose counter has reached its
    /// target. The win needs it to equal totalObjectivesCount.
    /// </summary>
    public int completedObjectivesCount;
    /// <summary>
    /// On a win playBtn is shown and restartBtn hidden. While any objective is unmet, the reverse.
    /// </summary>
    public GameObject playBtn;
    public GameObject restartBtn;
    /// <summary>
    /// Set once the win is declared. CheckMission returns early while it is true, so OnGameWin is
    /// called only once until ResetMissions clears it.
    /// </summary>
    public bool gameWin;

    void Awake()
    {
        // Assigned in Awake, so components whose Start runs later can already use it.
        instance = this;
    }

    /// <summary>
    /// Runs the setup one frame late, so Objectives.instance and SaveManager.Instance are read
    /// after the other components' Start calls of that first frame. On the first enable, OnEnable
    /// runs before this; if SaveManager.Instance already exists the setup runs twice, and the
    /// second pass resets the same state again.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        objectives = Objectives.instance.gameObjectives;
        level = SaveManager.Instance.state.playerLevel;
        // ResetMissions must come first: it clears gameWin and the per-type flags, which the
        // freshly built rows must start without.
        ResetMissions();
        SetObjectives();
    }
    /// <summary>
    /// Repeats the setup each time the component is enabled again, since Start runs only once per
    /// component.
    /// </summary>
    void OnEnable()
    {
        // On the first enable SaveManager.Instance may not exist yet; returning here leaves the
        // load to Start's delayed pass.
        if (SaveManager.Instance == null)
        {
            return;
        }
        objectives = Objectives.instance.gameObjectives;
        level = SaveManager.Instance.state.playerLevel;
        ResetMissions();
        SetObjectives();
    }

    /// <summary>
    /// Polling picks up GameController's counters without any event. In return, every shown row's
    /// text is rebuilt each frame until the guard in CheckMission stops it.
    /// </summary>
    void Update()
    {
        CheckMission();
    }

    /// <summary>
    /// Clears the per-type flags and the win state so a level can be played again. It does not
    /// touch the UI, which SetObjectives rebuilds.
    /// </summary>
    public void ResetMissions()
    {
        //Reset Completed Flags
        objectivesCompleted = new bool[8];
        for (int i = 0; i < objectivesCompleted.Length; i++)
            objectivesCompleted[i] = false;
        objsCompletedDisplayed = new bool[8];
        for (int i = 0; i < objsCompletedDisplayed.Length; i++)
            objsCompletedDisplayed[i] = false;
        // CheckMission recounts completedObjectivesCount on each pass. Clearing gameWin is what
        // lets CheckMission run again after an earlier win.
        completedObjectivesCount = 0;
        gameWin = false;
    }

    /// <summary>
    /// Hides and empties every row of all three sets. Then it activates one row per nonzero target
    /// in a fixed type order, filling it with GameController's current counter and the pending
    /// status sprite. Rows are packed: a level with only surviveForTime 60 and totalScore 500 gets
    /// time on row 0, score on row 1, and totalObjectivesCount 2.
    /// </summary>
    public void SetObjectives()
    {
        // Each loop is bounded by its GameObject array but also indexes the matching Text array,
        // so every Text array must be at least as long as its GameObject array.
        for (int i = 0; i < ingameObjectivesGo.Length; i++)
        {
            ingameObjectivesGo[i].SetActive(false);
            ingameObjectivesText[i].text = string.Empty;
        }
        for (int i = 0; i < pauseObjectivesGo.Length; i++)
        {
            pauseObjectivesGo[i].SetActive(false);
            pauseObjectivesText[i].text = string.Empty;
        }
        for (int i = 0; i < gameOverObjectivesGo.Length; i++)
        {
            gameOverObjectivesGo[i].SetActive(false);
            gameOverObjectivesText[i].text = string.Empty;
        }
        // `level` is 1-based into `objectives`; entry level - 1 holds this level's targets. A
        // level equal to the array length, or past it, is free play: no rows are shown and the
        // game-over title keeps its loss sprite.
        if (objectives.Length <= level)
        {
            // The chained assignment gives both headers the same free-play text.
            pauseObjectiveText.text = gameOverObjectiveText.text = Localization.freePlay;
            pausePanelTitleText.text = Localization.paused;
            pausePanelTitleImage.sprite = ObjectiveStatusSprite[1];
            gameOverPanelTitleText.text = Localization.gameOver;
            // Free play returns before totalObjectivesCount or any row is set. CheckMission also
            // returns early at this level, so these titles stay as set here.
            gameOverPanelTitleImage.sprite = ObjectiveStatusSprite[0];
            return;
        }
        pauseObjectiveText.text = gameOverObjectiveText.text = Localization.objectives;
        pausePanelTitleText.text = Localization.paused;
        gameOverPanelTitleText.text = Localization.gameOver;
        // Both titles start on sprite 1. CheckMission's first pass switches the game-over title to
        // sprite 0 unless every objective is already met.
        pausePanelTitleImage.sprite = gameOverPanelTitleImage.sprite = ObjectiveStatusSprite[1];
        // The next free row. Each block below with a nonzero target fills this row in all three
        // sets and then advances it.
        int index = 0;
        // Reset here and then set from index at the end, so it always matches the rows activated
        // by this call.
        totalObjectivesCount = 0;
        //=== KILL PARAFOXERS ====
        if (objectives[level - 1].killParatroopers != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            // In-game form: label, two spaces, then current/target, so with 3 killed of a target
            // of 10 the row ends in 3/10.
            ingameObjectivesText[index].text = Localization.parafoxers + "  " + GameController.instance.paratroopersKilled + "/" + objectives[level - 1].killParatroopers;
            // The chained assignment writes one longer sentence, ending in (current/target), to
            // both the pause and game-over rows.
            pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killParatroopers + " " + Localization.parafoxers +
                " (" + GameController.instance.paratroopersKilled + "/" + objectives[level - 1].killParatroopers + ")";
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];
            index++;
        }

        //=== SURVIVE FOR SECONDS ====
        if (objectives[level - 1].surviveForTime != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            // The timer is formatted with "f0", zero decimal places, so a timer of 12.7 shows as
            // 13 while the target prints as stored.
            ingameObjectivesText[index].text = Localization.time + "  " + GameController.instance.timer.ToString("f0") + "/" + objectives[level - 1].surviveForTime;
            pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.surviveFor + " " + objectives[level - 1].surviveForTime + " " + Localization.seconds +
                " (" + GameController.instance.timer.ToString("f0") + "/" + objectives[level - 1].surviveForTime + ")";
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];

            index++;
        }

        //=== DESTROY HELICOPTERS ====
        if (objectives[level - 1].destroyHelicopters != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            ingameObjectivesText[index].text = Localization.helicopters + "  " + GameController.instance.helicoptorShot + "/" + objectives[level - 1].destroyHelicopters;
            pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicopters + " " + Localization.helicopters +
                " (" + GameController.instance.helicoptorShot + "/" + objectives[level - 1].destroyHelicopters + ")";
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];

            index++;
        }

        //=== KILL USING SPIKES ====
        if (objectives[level - 1].killUsingSpikes != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            ingameObjectivesText[index].text = Localization.spikesKill + "  " + GameController.instance.paraEnemyUsingSpikes + "/" + objectives[level - 1].killUsingSpikes;
            pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killUsingSpikes + " " + Localization.parafoxersUsingSpikes +
                " (" + GameController.instance.paraEnemyUsingSpikes + "/" + objectives[level - 1].killUsingSpikes + ")";
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];

            index++;
        }

        //=== REACH TOTAL SCORE ====
        if (objectives[level - 1].totalScore != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            ingameObjectivesText[index].text = Localization.score + "  " + GameController.instance.score + "/" + objectives[level - 1].totalScore;
            pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.reachTotalScoreOf + " " + objectives[level - 1].totalScore +
                " (" + GameController.instance.score + "/" + objectives[level - 1].totalScore + ")";
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];
            index++;
        }

        //=== DESTROY BOMB ====
        if (objectives[level - 1].destroyBombs != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            // A target of exactly 1 picks the singular Localization strings, and 2 or more picks
            // the plural ones. So destroyBombs 3 uses Localization.bombs and
            // Localization.planeBombs.
            if (objectives[level - 1].destroyBombs == 1)
            {
                ingameObjectivesText[index].text = Localization.bomb + "  " + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBomb +
                " (" + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs + ")";
            }
            else
            {
                ingameObjectivesText[index].text = Localization.bombs + "  " + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBombs +
                " (" + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs + ")";
            }
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];
            index++;
        }

        //=== DESTROY PLANE ====
        if (objectives[level - 1].destroyPlanes != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            if (objectives[level - 1].destroyPlanes == 1)
            {
                ingameObjectivesText[index].text = Localization.plane + "  " + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.plane +
                " (" + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes + ")";
            }
            else
            {
                ingameObjectivesText[index].text = Localization.planes + "  " + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.planes +
                " (" + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes + ")";
            }
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];
            index++;
        }

        //=== DESTROY HELICARRIER ====
        if (objectives[level - 1].destroyHelicarriers != 0)
        {
            ingameObjectivesGo[index].SetActive(true);
            pauseObjectivesGo[index].SetActive(true);
            gameOverObjectivesGo[index].SetActive(true);
            if (objectives[level - 1].destroyHelicarriers == 1)
            {
                ingameObjectivesText[index].text = Localization.helicarrier + "  " + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarrier +
                " (" + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers + ")";
            }
            else
            {
                ingameObjectivesText[index].text = Localization.helicarriers + "  " + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarriers +
                " (" + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers + ")";
            }
            pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[0];
            index++;
        }

        // If all of a level's targets are zero this stays 0, so the first CheckMission pass counts
        // 0 of 0 and declares the win at once.
        totalObjectivesCount = index;
    }

    /// <summary>
    /// Called every frame from Update. It stops before the objectives are loaded, in free play,
    /// when level is 0 (which has no objectives entry), after the tank dies, and after the win. In
    /// those cases the panels keep their last text.
    /// </summary>
    public void CheckMission()
    {
        if (objectives == null || objectives.Length <= level || level == 0 || TankHealth.instance.isDead || gameWin)
        {
            return;
        }
        // Must advance exactly as in SetObjectives. A block that skipped index++, or a reordered
        // block, would write one type's text onto another type's row.
        int index = 0;
        // Counted afresh each frame rather than kept, so the total follows the counters as they
        // stand now.
        completedObjectivesCount = 0;
        //========== KILL PARATROOPER =============
        if (objectives[level - 1].killParatroopers != 0)
        {
            // Met means at or past the target. Once met, the row shows target/target, so 12 kills
            // against a target of 10 reads 10/10, not 12/10.
            if (GameController.instance.paratroopersKilled >= objectives[level - 1].killParatroopers)
            {
                objectivesCompleted[0] = true;
                ingameObjectivesText[index].text = Localization.parafoxers + "  " + objectives[level - 1].killParatroopers + "/" + objectives[level - 1].killParatroopers;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killParatroopers + " " + Localization.parafoxers +
                    " (" + objectives[level - 1].killParatroopers + "/" + objectives[level - 1].killParatroopers + ")";
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                // The sound and row animation play only on the first frame this type is met.
                // objectivesCompleted and the count above are still set on every frame the target
                // holds.
                if (!objsCompletedDisplayed[0])
                {
                    objsCompletedDisplayed[0] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    // index is the packed row, not the type slot, so the animation plays on
                    // whichever row shows this type.
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                ingameObjectivesText[index].text = Localization.parafoxers + "  " + GameController.instance.paratroopersKilled + "/" + objectives[level - 1].killParatroopers;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killParatroopers + " " + Localization.parafoxers +
                    " (" + GameController.instance.paratroopersKilled + "/" + objectives[level - 1].killParatroopers + ")";
            }
            index++;
        }

        //========= SURVIVE FOR TIME ============
        if (objectives[level - 1].surviveForTime != 0)
        {
            // The unrounded timer is compared with surviveForTime. At 59.6 against a target of 60,
            // the pending branch already prints 60/60 through "f0", yet the objective is met only
            // once the timer reaches 60.
            if (GameController.instance.timer >= objectives[level - 1].surviveForTime)
            {
                objectivesCompleted[1] = true;
                // CheckMission adds the literal " SECS." to the in-game time row in both branches.
                // The text SetObjectives writes has no suffix, so the suffix appears from the
                // first checked frame.
                ingameObjectivesText[index].text = Localization.time + "  " + objectives[level - 1].surviveForTime + "/" + objectives[level - 1].surviveForTime + " SECS.";
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.surviveFor + " " + objectives[level - 1].surviveForTime + " " + Localization.seconds +
                    " (" + objectives[level - 1].surviveForTime + "/" + objectives[level - 1].surviveForTime + ")";
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[1])
                {
                    objsCompletedDisplayed[1] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                ingameObjectivesText[index].text = Localization.time + "  " + GameController.instance.timer.ToString("f0") + "/" + objectives[level - 1].surviveForTime + " SECS.";
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.surviveFor + " " + objectives[level - 1].surviveForTime + " " + Localization.seconds +
                    " (" + GameController.instance.timer.ToString("f0") + "/" + objectives[level - 1].surviveForTime + ")";
            }
            index++;
        }

        //========== KILL HELICOPTERS ==============
        if (objectives[level - 1].destroyHelicopters != 0)
        {
            if (GameController.instance.helicoptorShot >= objectives[level - 1].destroyHelicopters)
            {
                objectivesCompleted[2] = true;
                ingameObjectivesText[index].text = Localization.helicopters + "  " + objectives[level - 1].destroyHelicopters + "/" + objectives[level - 1].destroyHelicopters;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicopters + " " + Localization.helicopters +
                    " (" + objectives[level - 1].destroyHelicopters + "/" + objectives[level - 1].destroyHelicopters + ")";
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[2])
                {
                    objsCompletedDisplayed[2] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                ingameObjectivesText[index].text = Localization.helicopters + "  " + GameController.instance.helicoptorShot + "/" + objectives[level - 1].destroyHelicopters;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicopters + " " + Localization.helicopters +
                    " (" + GameController.instance.helicoptorShot + "/" + objectives[level - 1].destroyHelicopters + ")";
            }
            index++;
        }

        //======== KILL USING SPIKES ========
        if (objectives[level - 1].killUsingSpikes != 0)
        {
            // Same pattern as the blocks above, driven by
            // GameController.instance.paraEnemyUsingSpikes and the type slot 3.
            if (GameController.instance.paraEnemyUsingSpikes >= objectives[level - 1].killUsingSpikes)
            {
                objectivesCompleted[3] = true;
                ingameObjectivesText[index].text = Localization.spikesKill + "  " + objectives[level - 1].killUsingSpikes + "/" + objectives[level - 1].killUsingSpikes;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killUsingSpikes + " " + Localization.parafoxersUsingSpikes +
                    " (" + objectives[level - 1].killUsingSpikes + "/" + objectives[level - 1].killUsingSpikes + ")";
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[3])
                {
                    objsCompletedDisplayed[3] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                ingameObjectivesText[index].text = Localization.spikesKill + "  " + GameController.instance.paraEnemyUsingSpikes + "/" + objectives[level - 1].killUsingSpikes;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.kill + " " + objectives[level - 1].killUsingSpikes + " " + Localization.parafoxersUsingSpikes +
                    " (" + GameController.instance.paraEnemyUsingSpikes + "/" + objectives[level - 1].killUsingSpikes + ")";
            }
            index++;
        }

        //========== REACH TOTAL SCORE =============
        if (objectives[level - 1].totalScore != 0)
        {
            // The score goes through the same >= test, so a score past totalScore still counts as
            // met and shows target/target.
            if (GameController.instance.score >= objectives[level - 1].totalScore)
            {
                objectivesCompleted[4] = true;
                ingameObjectivesText[index].text = Localization.score + "  " + objectives[level - 1].totalScore + "/" + objectives[level - 1].totalScore;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.reachTotalScoreOf + " " + objectives[level - 1].totalScore +
                    " (" + objectives[level - 1].totalScore + "/" + objectives[level - 1].totalScore + ")";
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[4])
                {
                    objsCompletedDisplayed[4] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }

            }
            else
            {
                ingameObjectivesText[index].text = Localization.score + "  " + GameController.instance.score + "/" + objectives[level - 1].totalScore;
                pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.reachTotalScoreOf + " " + objectives[level - 1].totalScore +
                    " (" + GameController.instance.score + "/" + objectives[level - 1].totalScore + ")";
            }
            index++;
        }

        //========= DESTROY BOMB ============
        if (objectives[level - 1].destroyBombs != 0)
        {
            if (GameController.instance.planeBombShot >= objectives[level - 1].destroyBombs)
            {
                objectivesCompleted[5] = true;
                // The singular or plural wording depends only on the target, as in SetObjectives,
                // so a row's pending and completed texts use the same nouns.
                if (objectives[level - 1].destroyBombs == 1)
                {
                    ingameObjectivesText[index].text = Localization.bomb + "  " + objectives[level - 1].destroyBombs + "/" + objectives[level - 1].destroyBombs;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBomb +
                                " (" + objectives[level - 1].destroyBombs + "/" + objectives[level - 1].destroyBombs + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.bombs + "  " + objectives[level - 1].destroyBombs + "/" + objectives[level - 1].destroyBombs;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBombs +
                        " (" + objectives[level - 1].destroyBombs + "/" + objectives[level - 1].destroyBombs + ")";
                }
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[5])
                {
                    objsCompletedDisplayed[5] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                // Pending branch: the same singular/plural split, but showing the live
                // planeBombShot counter in place of the target.
                if (objectives[level - 1].destroyBombs == 1)
                {
                    ingameObjectivesText[index].text = Localization.bomb + "  " + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBomb +
                    " (" + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.bombs + "  " + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBombs +
                        " (" + GameController.instance.planeBombShot + "/" + objectives[level - 1].destroyBombs + ")";
                }
            }
            index++;
        }

        //========= DESTROY PLANE ===========
        if (objectives[level - 1].destroyPlanes != 0)
        {
            // The same met/pending split for planes, reading GameController.instance.planeShot and
            // using type slot 6.
            if (GameController.instance.planeShot >= objectives[level - 1].destroyPlanes)
            {
                objectivesCompleted[6] = true;
                if (objectives[level - 1].destroyPlanes == 1)
                {
                    ingameObjectivesText[index].text = Localization.plane + "  " + objectives[level - 1].destroyPlanes + "/" + objectives[level - 1].destroyPlanes;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.plane +
                    " (" + objectives[level - 1].destroyPlanes + "/" + objectives[level - 1].destroyPlanes + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.planes + "  " + objectives[level - 1].destroyPlanes + "/" + objectives[level - 1].destroyPlanes;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.planes +
                        " (" + objectives[level - 1].destroyPlanes + "/" + objectives[level - 1].destroyPlanes + ")";
                }
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[6])
                {
                    objsCompletedDisplayed[6] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                if (objectives[level - 1].destroyPlanes == 1)
                {
                    ingameObjectivesText[index].text = Localization.plane + "  " + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.plane +
                    " (" + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.planes + "  " + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.planes +
                        " (" + GameController.instance.planeShot + "/" + objectives[level - 1].destroyPlanes + ")";
                }
            }
            index++;
        }

        //========= DESTROY HELICARRIER =======
        if (objectives[level - 1].destroyHelicarriers != 0)
        {
            // The same split for helicarriers, reading GameController.instance.hoverDestroyed and
            // using type slot 7.
            if (GameController.instance.hoverDestroyed >= objectives[level - 1].destroyHelicarriers)
            {
                objectivesCompleted[7] = true;
                if (objectives[level - 1].destroyHelicarriers == 1)
                {
                    ingameObjectivesText[index].text = Localization.helicarrier + "  " + objectives[level - 1].destroyHelicarriers + "/" + objectives[level - 1].destroyHelicarriers;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarrier +
                    " (" + objectives[level - 1].destroyHelicarriers + "/" + objectives[level - 1].destroyHelicarriers + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.helicarriers + "  " + objectives[level - 1].destroyHelicarriers + "/" + objectives[level - 1].destroyHelicarriers;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarriers +
                        " (" + objectives[level - 1].destroyHelicarriers + "/" + objectives[level - 1].destroyHelicarriers + ")";
                }
                pauseObjectivesImages[index].sprite = gameOverObjectivesImages[index].sprite = ObjectivesStatusSprite[1];
                completedObjectivesCount += 1;
                if (!objsCompletedDisplayed[7])
                {
                    objsCompletedDisplayed[7] = true;
                    AudioManager.instance.objectiveCompleteSound.Play();
                    StartCoroutine(ShowObjectiveComplete(index));
                }
            }
            else
            {
                if (objectives[level - 1].destroyHelicarriers == 1)
                {
                    ingameObjectivesText[index].text = Localization.helicarrier + "  " + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarrier +
                    " (" + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers + ")";
                }
                else
                {
                    ingameObjectivesText[index].text = Localization.helicarriers + "  " + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers;
                    pauseObjectivesText[index].text = gameOverObjectivesText[index].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarriers +
                        " (" + GameController.instance.hoverDestroyed + "/" + objectives[level - 1].destroyHelicarriers + ")";
                }
            }
            index++;
        }

        //Game Over Button
        if (completedObjectivesCount == totalObjectivesCount && gameWin == false)
        {
            // Setting gameWin sends every later call back at the guard, so the level-up title and
            // buttons set below stay until ResetMissions runs.
            gameWin = true;
            gameOverPanelTitleText.text = Localization.levelUp;
            gameOverPanelTitleImage.sprite = ObjectiveStatusSprite[1];
            playBtn.SetActive(true);
            restartBtn.SetActive(false);
            // Called after the title and buttons are switched, so they already hold the win state
            // when GameOver.instance.OnGameWin runs.
            GameOver.instance.OnGameWin();
        }
        else if (completedObjectivesCount != totalObjectivesCount)
        {
            gameOverPanelTitleText.text = Localization.gameOver;
            gameOverPanelTitleImage.sprite = ObjectiveStatusSprite[0];
            playBtn.SetActive(false);
            restartBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Started from CheckMission with a packed row index. It acts only on the in-game row, not on
    /// the pause or game-over rows.
    /// </summary>
    IEnumerator ShowObjectiveComplete(int index)
    {
        // Every in-game row must carry an Animator; otherwise GetComponent returns null and this
        // call throws.
        ingameObjectivesGo[index].GetComponent<Animator>().SetTrigger("Complete");
        // UnscaledTime lets the row's animation keep running even when Time.timeScale is 0.
        ingameObjectivesGo[index].GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        // WaitForSeconds uses scaled time, so at a time scale of 0 this wait does not finish.
        // Nothing follows it, and StopAllCoroutines in OnDisable ends it early.
        yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Disabling stops the row coroutines. If it happens within the first frame, it also stops
    /// Start's delayed setup, and OnEnable then runs the setup on the next enable if
    /// SaveManager.Instance exists by then.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
