/*
 * Shows one of three in-game hints at a time: health, spikes or shield. Each Show method refuses
 * while any hint is visible. Otherwise it slows time to a tenth, opens a popup with the hint text,
 * shows and pulses that hint's marker, records in the save that the hint was seen, and starts a
 * five-second real-time timer. HideTutorial and TutorialCompleted both undo all of this and set
 * time back to normal speed. TutorialCompleted also cancels the timer, and OnDisable runs it, so
 * turning the object off mid-hint still restores the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameTutorialManager : MonoBehaviour
{
    public static InGameTutorialManager instance;

    public GameObject healthTutorialGo;
    public GameObject spikesTutorialGo;
    public GameObject shieldTutorialGo;

    public PulsateGameObj healthPulsator;
    public PulsateGameObj spikesPulsator;
    public PulsateGameObj shieldPulsator;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each enable starts with no hint shown and nothing pulsing.
    /// </summary>
    void OnEnable()
    {
        healthTutorialGo.SetActive(false);
        spikesTutorialGo.SetActive(false);
        shieldTutorialGo.SetActive(false);

        healthPulsator.enabled = false;
        spikesPulsator.enabled = false;
        shieldPulsator.enabled = false;
    }

    public void ShowHealthTutorial()
    {
        // A request made while a hint is showing is dropped, not queued, and its seen flag is not
        // saved.
        if (spikesTutorialGo.activeInHierarchy ||
            healthTutorialGo.activeInHierarchy ||
            shieldTutorialGo.activeInHierarchy)
        {
            return;
        }

        // The game keeps running at a tenth of its speed while the hint is up.
        Time.timeScale = 0.1f;
        PopupManager.instance.ShowTutorialPopup(Localization.healthInGameTutorial);
        healthTutorialGo.SetActive(true);
        spikesTutorialGo.SetActive(false);
        shieldTutorialGo.SetActive(false);
        healthPulsator.enabled = true;
        StartCoroutine(HideTutorial());
        // The flag is saved as soon as the hint appears, so the hint counts as seen even if it is
        // cut short.
        SaveManager.Instance.state.healthTutorial = true;
        SaveManager.Instance.UpdateState();

    }

    public void ShowSpikesTutorial()
    {
        if (spikesTutorialGo.activeInHierarchy ||
            healthTutorialGo.activeInHierarchy ||
            shieldTutorialGo.activeInHierarchy)
        {
            return;
        }

        Time.timeScale = 0.1f;
        PopupManager.instance.ShowTutorialPopup(Localization.spikesInGameTutorial);
        spikesTutorialGo.SetActive(true);
        healthTutorialGo.SetActive(false);
        shieldTutorialGo.SetActive(false);
        spikesPulsator.enabled = true;
        StartCoroutine(HideTutorial());
        SaveManager.Instance.state.spikesTutorial = true;
        SaveManager.Instance.UpdateState();
    }

    public void ShowShieldTutorial()
    {
        if (spikesTutorialGo.activeInHierarchy ||
            healthTutorialGo.activeInHierarchy ||
            shieldTutorialGo.activeInHierarchy)
        {
            return;
        }

        // Skipped while the tank is already shielded; nothing is saved, so the hint can still
        // appear later.
        if (TankManager.instance.isShielded)
        {
            return;
        }

        Time.timeScale = 0.1f;
        PopupManager.instance.ShowTutorialPopup(Localization.shieldInGameTutorial);
        shieldTutorialGo.SetActive(true);
        spikesTutorialGo.SetActive(false);
        healthTutorialGo.SetActive(false);
        shieldPulsator.enabled = true;
        StartCoroutine(HideTutorial());
        SaveManager.Instance.state.shieldTutorial = true;
        SaveManager.Instance.UpdateState();
    }

    IEnumerator HideTutorial()
    {
        // Uses a real-time wait because scaled time runs at 0.1 here, and a scaled 5-second wait
        // would take 50 real seconds.
        yield return new WaitForSecondsRealtime(5);
        PopupManager.instance.CloseTutorialPopup();
        healthPulsator.enabled = false;
        spikesPulsator.enabled = false;
        shieldPulsator.enabled = false;
        healthTutorialGo.SetActive(false);
        spikesTutorialGo.SetActive(false);
        shieldTutorialGo.SetActive(false);
        Time.timeScale = 1f;
    }

    public void TutorialCompleted()
    {
        // Stops a pending HideTutorial so it cannot fire later and reset the popup and time scale
        // a second time.
        StopAllCoroutines();
        PopupManager.instance.CloseTutorialPopup();
        healthPulsator.enabled = false;
        spikesPulsator.enabled = false;
        shieldPulsator.enabled = false;
        healthTutorialGo.SetActive(false);
        spikesTutorialGo.SetActive(false);
        shieldTutorialGo.SetActive(false);
        Time.timeScale = 1f;
    }

    void OnDisable()
    {
        StopAllCoroutines();
        TutorialCompleted();
    }
}
