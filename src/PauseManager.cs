/*
 * Toggles pause from the pause button: time scale goes to 0 or 1 and UIManager shows or hides the
 * pause screen. Restart is passed on to UIManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public static PauseManager instance;
    public bool isPaused;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Each enable starts unpaused, but the time scale is not touched here.
        isPaused = false;
    }

    public void OnClickPause()
    {
        // One method serves both pause and resume; BackManager clears isPaused first so this
        // toggle always pauses.
        isPaused = !isPaused;
        Time.timeScale = isPaused ? 0 : 1;

        if (isPaused)
        {
            UIManager.instance.OnPauseScreen();
        }
        else
        {
            UIManager.instance.OffPauseScreen();
        }

        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickPauseRestart()
    {
        UIManager.instance.Restart();
        AudioManager.instance.buttonClickSound.Play();
    }

}
