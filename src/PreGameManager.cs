/*
 * Pregame screen buttons: back returns to the menu screen and play opens the in-game screen, each
 * with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreGameManager : MonoBehaviour
{
    void Start()
    {
        
    }

    public void OnClickBack()
    {
        UIManager.instance.MenuScreen();
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickPreGamePlay()
    {
        UIManager.instance.InGameScreen();
        AudioManager.instance.buttonClickSound.Play();
    }
}
