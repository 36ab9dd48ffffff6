/*
 * Fills the pregame objectives list for the player's current level from the level table held by
 * Objectives. On enable it takes that table and, two frames later, rebuilds the rows. All rows are
 * first hidden and cleared. Then each nonzero target of the level fills the next free row in a
 * fixed order, so the rows are packed with no gaps. Levels at or past the table's length show free
 * play and no rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuObjectives : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable; SetObjectives reads it, so it must be set before any call.
    /// </summary>
    private GameObjectives[] objectives;

    //pregame objectives

    [Header("Pregame Objectives")]
    public Text pregameTitleText;
    public Text objectiveText;
    public GameObject[] objectivesGo;
    public Text[] objectivesText;
    private int level;

    void OnEnable()
    {
        objectives = Objectives.instance.gameObjectives;
        StartCoroutine(SetObjectivesCoroutine());
    }

    IEnumerator SetObjectivesCoroutine()
    {
        // Two frames pass before playerLevel is read from the save.
        yield return null;
        yield return null;
        SetObjectives();
    }

    public void SetObjectives()
    {
        level = SaveManager.Instance.state.playerLevel;
        // Clears every row first so a previous level's lines do not remain when this level has
        // fewer targets; objectivesText needs at least as many entries as objectivesGo.
        for (int i = 0; i < objectivesGo.Length; i++)
        {
            objectivesGo[i].SetActive(false);
            objectivesText[i].text = string.Empty;
        }
        // playerLevel is 1-based; once it reaches the number of objective sets, every level is done
        // and free play is shown with no rows.
        if (objectives.Length <= level)
        {
            objectiveText.text = Localization.freePlay;
            pregameTitleText.text = Localization.freePlay;
            return;
        }
        objectiveText.text = Localization.objectives;
        pregameTitleText.text = Localization.objectives;
        // k is the next free row and advances only when a target is shown. A level with 10 kills
        // and 2 planes fills row 0 with the kill line and row 1 with the planes line, so
        // objectivesGo must hold as many rows as a level has nonzero targets, up to eight.
        int k = 0;
       
        // Level 1 reads entry 0 and level 3 reads entry 2.
        if (objectives[level - 1].killParatroopers != 0)
        {
            objectivesGo[k].SetActive(true);
            // Builds the text as the localized word, a space, the count, a space, then the noun,
            // for example the kill word, 10, then the parafoxers word.
            objectivesText[k].text = Localization.kill + " " + objectives[level - 1].killParatroopers + " " + Localization.parafoxers;
            k++;
        }
        if (objectives[level - 1].surviveForTime != 0)
        {
            objectivesGo[k].SetActive(true);
            objectivesText[k].text = Localization.surviveFor + " " + objectives[level - 1].surviveForTime + " " + Localization.seconds;
            k++;
        }
        if (objectives[level - 1].destroyHelicopters != 0)
        {
            objectivesGo[k].SetActive(true);
            objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyHelicopters + " " + Localization.helicopters;
            k++;
        }
        if (objectives[level - 1].killUsingSpikes != 0)
        {
            objectivesGo[k].SetActive(true);
            objectivesText[k].text = Localization.kill + " " + objectives[level - 1].killUsingSpikes + " " + Localization.parafoxersUsingSpikes;
            k++;
        }
        if (objectives[level - 1].totalScore != 0)
        {
            objectivesGo[k].SetActive(true);
            objectivesText[k].text = Localization.reachTotalScoreOf + " " + objectives[level - 1].totalScore;
            k++;
        }

        if (objectives[level - 1].destroyBombs != 0)
        {
            objectivesGo[k].SetActive(true);
            // Only a count of exactly 1 takes the singular word; any other nonzero count takes the
            // plural.
            if (objectives[level - 1].destroyBombs == 1)
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBomb;
            }
            else
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyBombs + " " + Localization.planeBombs;
            }
            k++;
        }
        if (objectives[level - 1].destroyPlanes != 0)
        {
            objectivesGo[k].SetActive(true);
            if (objectives[level - 1].destroyPlanes == 1)
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.plane;
            }
            else
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyPlanes + " " + Localization.planes;
            }
            k++;
        }
        if (objectives[level - 1].destroyHelicarriers != 0)
        {
            objectivesGo[k].SetActive(true);
            if (objectives[level - 1].destroyHelicarriers == 1)
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarrier;
            }
            else
            {
                objectivesText[k].text = Localization.destroy + " " + objectives[level - 1].destroyHelicarriers + " " + Localization.helicarriers;
            }
            k++;
        }
    }

}
