/*
 * Sets up the main menu's leaderboard icon and no-ads button on start, and forwards the play and
 * leaderboard buttons to other managers with a click sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public Image leaderboardImg;
    public Sprite[] leaderboardSprites;

    public GameObject noAdsBtn;

    void Start()
    {
        leaderboardImg.sprite = leaderboardSprites[1];
        StartCoroutine(NoAdsButtonCo());
    }

    IEnumerator NoAdsButtonCo()
    {
        // Waits one frame before reading removeAds from the save.
        yield return null;
        if (SaveManager.Instance.state.removeAds)
        {
            noAdsBtn.SetActive(false);
        }
        else
        {
            noAdsBtn.SetActive(true);
        }
    }

    public void OnClickMenuPlay()
    {
        UIManager.instance.PregameScreen();
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickLeaderboard()
    {
        Leaderboard.instance.ShowLeaderboard();
        AudioManager.instance.buttonClickSound.Play();
    }
}
