/*
 * Writes the saved player level, coins and career highscore into UI texts. Each UpdateValues call,
 * including the one on every enable, starts a coroutine that reads SaveManager two frames later
 * and fills every text. Awake publishes the singleton so other code can refresh the texts after
 * changing saved state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SetPlayerValues : MonoBehaviour
{
    public static SetPlayerValues instance;

    public Text playerLevelText;
    public Text ingamePlayerLevelText;
    public Text coinsText;
    public Text topuiHighScoreText;

    public Text PregameCareerHighscoreText;
    public Text PauseCareerHighscoreText;
    public Text GameOverCareerHighscoreText;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }


    void OnEnable()
    {
        UpdateValues();
    }


    public void UpdateValues()
    {
        StartCoroutine(SetValues());
    }


    private IEnumerator SetValues()
    {
        // Values are read two frames after the call, so state changed later in the same frame is
        // still shown.
        yield return null;
        yield return null;



        // Level 30 shows "30"; level 31 or higher puts the freePlay string in both level texts.
        if (SaveManager.Instance.state.playerLevel <= 30)
        {
            playerLevelText.text = SaveManager.Instance.state.playerLevel.ToString();
            ingamePlayerLevelText.text = SaveManager.Instance.state.playerLevel.ToString();
        }

        else
        {
            playerLevelText.text = ingamePlayerLevelText.text = Localization.freePlay;
        }
       
        


        coinsText.text = SaveManager.Instance.state.coins.ToString();

        PregameCareerHighscoreText.text = SaveManager.Instance.state.careerHighscore.ToString();
        PauseCareerHighscoreText.text   = SaveManager.Instance.state.careerHighscore.ToString();
        GameOverCareerHighscoreText.text = SaveManager.Instance.state.careerHighscore.ToString();

        // Rich-text colour tags make the label and colon green and the score value white.
        topuiHighScoreText.text = "<color=#00C800FF>" + Localization.highscore + " : </color> <color=#ffffffff>" + SaveManager.Instance.state.careerHighscore.ToString() + "</color>";

    }

}
