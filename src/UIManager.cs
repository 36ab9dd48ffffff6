/*
 * Switches between the menu, pregame, in-game, pause and game-over screens, which are UIScreens
 * entries 0 to 4, and toggles the menu, in-game and top-bar object groups with them. MenuScreen
 * and PregameScreen destroy the tank and InGameScreen spawns one; PregameScreen also refreshes the
 * shop values and the tip. gameState holds only Menu or InGame, and TutorialManager reads it to
 * pick its buttons. Every screen change hides the banner ad except the game-over screen, which
 * shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour {

    public static UIManager instance;

    public GameState gameState;

    public GameObject[] UIScreens;
    public GameObject[] menuObjects;
    public GameObject[] topUIExtras;
    public GameObject[] inGameObjects;

    private void Awake() {
        instance = this;
    }

    void Start() {
        MenuScreen();
    }

    public void MenuScreen() {
        // Restoring time scale lets a game that was paused or frozen by the tutorial run again
        // once back at the menu.
        Time.timeScale = 1f;
        TankManager.instance.DestroyTank();
        for (int i = 0; i < UIScreens.Length; i++)
        {
            UIScreens[i].SetActive(false);
        }

        for (int j = 0; j < menuObjects.Length; j++) {
            menuObjects[j].SetActive(true);
        }

        for (int k = 0; k < inGameObjects.Length; k++) {
            inGameObjects[k].SetActive(false);
        }

        gameState = GameState.Menu;
        UIScreens[0].SetActive(true);
        for (int i = 0; i < topUIExtras.Length; i++) {
            topUIExtras[i].SetActive(true);
        }

        AdManager.instance.HideBannerAd();
    }

    public void PregameScreen() {
        TankManager.instance.DestroyTank();
        ShopManager.instance.SetValues();
        Tips.instance.SetTip();
        for (int i = 0; i < UIScreens.Length; i++)
        {
            UIScreens[i].SetActive(false);
        }

        for (int j = 0; j < menuObjects.Length; j++) {
            menuObjects[j].SetActive(true);
        }

        for (int k = 0; k < inGameObjects.Length; k++) {
            inGameObjects[k].SetActive(false);
        }

        // Pregame keeps gameState at Menu, so TutorialManager treats the pregame screen like the
        // menu.
        gameState = GameState.Menu;
        UIScreens[1].SetActive(true);
        for (int i = 0; i < topUIExtras.Length; i++) {
            topUIExtras[i].SetActive(false);
        }

        AdManager.instance.HideBannerAd();
    }

    public void InGameScreen() {
        Time.timeScale = 1f;
        TankManager.instance.SpawnTank();
        for (int i = 0; i < UIScreens.Length; i++)
        {
            UIScreens[i].SetActive(false);
        }

        for (int j = 0; j < menuObjects.Length; j++) {
            menuObjects[j].SetActive(false);
        }

        for (int k = 0; k < inGameObjects.Length; k++) {
            inGameObjects[k].SetActive(true);
        }

        // gameState must be InGame before OnTutorialOpen, which chooses its buttons from it. At
        // playerLevel 1 time freezes at 0 and the tutorial opens over the in-game screen.
        gameState = GameState.InGame;
        if (SaveManager.Instance.state.playerLevel == 1 && gameState == GameState.InGame) {
            Time.timeScale = 0f;
            TutorialManager.instance.OnTutorialOpen();
        }
        UIScreens[2].SetActive(true);
        StartCoroutine(OnInGame());

        AdManager.instance.HideBannerAd();
    }

    public void OnPauseScreen() {
        UIScreens[3].SetActive(true);
        AdManager.instance.HideBannerAd();
    }

    public void OffPauseScreen() {
        UIScreens[3].SetActive(false);
        AdManager.instance.HideBannerAd();
    }

    /// <summary>
    /// Game over leaves gameState and the in-game objects unchanged and only reactivates
    /// menuObjects[0] next to the game-over screen.
    /// </summary>
    public void GameOverScreen() {
        for (int i = 0; i < UIScreens.Length; i++)
        {
            UIScreens[i].SetActive(false);
        }

        menuObjects[0].SetActive(true);

        UIScreens[4].SetActive(true);
        for (int i = 0; i < topUIExtras.Length; i++) {
            topUIExtras[i].SetActive(true);
        }
        AdManager.instance.ShowBannerAd();
    }

    public void Restart() {
        // The coroutine's body runs up to its yield at once, so PregameScreen is done before this
        // call returns.
        StartCoroutine(OnRestart());
        AdManager.instance.HideBannerAd();
    }

    IEnumerator OnRestart() {
        PregameScreen();
        yield return null;
    }

    IEnumerator OnInGame() {
        // This runs during InGameScreen, right after the loop enabled the object. The object is
        // therefore off for one frame and then re-enabled, so its components get a new OnDisable
        // and OnEnable.
        inGameObjects[0].SetActive(false);
        yield return null;
        inGameObjects[0].SetActive(true);
    }


}

/// <summary>
/// The game's state; each value is the index of its screen in UIManager.UIScreens.
/// </summary>
public enum GameState {
    Menu = 0,
    InGame = 2
}
