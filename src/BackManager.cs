/*
 * Maps the Escape key to the first active back button, or quits the app when none is showing, and
 * pauses a running game when the app loses focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackManager : MonoBehaviour
{
    /// <summary>
    /// Array order decides which button is pressed when several are active at once: the lowest
    /// index wins.
    /// </summary>
    public Button[] backButtons;

    public bool buttonActive;

    void Update()
    {
        // Reset each frame so it reflects only this frame's Escape press.
        buttonActive = false;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            for (int i = 0; i < backButtons.Length; i++)
            {
                if (backButtons[i].gameObject.activeInHierarchy)
                {
                    buttonActive = true;
                    backButtons[i].onClick.Invoke();
                    break;
                }
            }
            if (!buttonActive)
            {
                Application.Quit();
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus && UIManager.instance.UIScreens[(int)GameState.InGame].activeInHierarchy && ! BulletsHealth.instance.healthPanel.activeInHierarchy && !TutorialManager.instance.panel.activeInHierarchy && !PopupManager.instance.infoPopup.activeInHierarchy)
        {
            // Clearing the flag first makes the toggle in OnClickPause land on paused even if the
            // game was already paused.
            PauseManager.instance.isPaused = false;
            PauseManager.instance.OnClickPause();
        }
    }

}
