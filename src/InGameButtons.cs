/*
 * Shows the in-game power-up buttons that the saved player level has unlocked, each with its own
 * unlock level. The same thresholds are read elsewhere: GameOver uses shieldLevel and spikesLevel,
 * and GameController uses spikesLevel.
 */
using UnityEngine;
using System.Collections;

public class InGameButtons : MonoBehaviour
{
    public static InGameButtons instance;
    //Buttons
    public GameObject bulletsButton;
    public GameObject healthButton;
    public GameObject spikesButton;
    public GameObject shieldButton;
    //Panels
    public GameObject lowerPanel;
    public GameObject upperPanel;
    public int bulletsLevel = 2;
    public int healthLevel = 5;
    public int shieldLevel = 7;
    public int spikesLevel = 9;    

    void Awake ()
    {
        instance = this;
    }

    void OnEnable ()
    {
        StartCoroutine (SetButtons ());
    }

    IEnumerator SetButtons ()
    {
        bulletsButton.SetActive (false);
        healthButton.SetActive (false);
        spikesButton.SetActive (false);
        shieldButton.SetActive (false);
        lowerPanel.SetActive (false);
        upperPanel.SetActive (false);
        // Everything is hidden first, then revealed after one frame. Example: at level 7 the
        // bullets, health and shield buttons show, but spikes stays hidden. Both panels stay
        // hidden here.
        yield return null;
        if (SaveManager.Instance.state.playerLevel >= bulletsLevel)
        {
            bulletsButton.SetActive (true);
        }
        if (SaveManager.Instance.state.playerLevel >= healthLevel)
        {
            healthButton.SetActive (true);
        }
        if (SaveManager.Instance.state.playerLevel >= shieldLevel)
        {
            shieldButton.SetActive (true);
        }
        if (SaveManager.Instance.state.playerLevel >= spikesLevel)
        {
            spikesButton.SetActive (true);
        }
    }
}
