/*
 * Opens and closes the game's modal popups through one shared instance set in Awake: a coins
 * prompt, a message box, a game-over buy prompt and a tutorial panel, each played with a click
 * sound. ClosePopUp hides the first three together. Before hiding them it checks the message text,
 * so closing the health-revived message resumes time and closing the unable-to-connect message
 * also hides the IAP panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour {

    public static PopupManager instance;

    public GameObject coinsPopup;
    public GameObject gameoverBuyBtnPopup;
    public GameObject infoPopup;
    public GameObject infoPopupOkBtn;
    public Text infoText;
    public Text buyBtnText;
    public GameObject tutorialPopup;

    void Awake() {
        instance = this;
    }

    private void Start() {
        
    }

    public void ShowCoinsPopup() {
        coinsPopup.SetActive(true);
        AudioManager.instance.buttonClickSound.Play();
    }

    /// <summary>
    /// The exact string passed here is what ClosePopUp later compares with
    /// Localization.tankHealthIsRevived and Localization.unableToConnect, so those follow-up
    /// actions only happen when callers pass those same strings.
    /// </summary>
    public void ShowInfoPopUp(string s) {
        infoPopup.SetActive(true);
        infoPopupOkBtn.SetActive(true);
        infoText.text = s;
        AudioManager.instance.buttonClickSound.Play();
    }

    public void ShowGameOverBuyBtnPopup(string s) {
        gameoverBuyBtnPopup.SetActive(true);
        buyBtnText.text = s;
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickBuyCoins() {
        IapManager.instance.OnOpen();
        ClosePopUp();
        AudioManager.instance.buttonClickSound.Play();
    }

    public void ClosePopUp() {
        // StartCoroutine runs each check at once up to its first yield, so both checks still see
        // infoPopup active with its text before the SetActive(false) calls below; their actions
        // then happen one frame later.
        StartCoroutine(CheckIsReviveHealthPopup());
        StartCoroutine(CheckUnableToConnectPopup());
        coinsPopup.SetActive(false);
        infoPopup.SetActive(false);
        gameoverBuyBtnPopup.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }

    IEnumerator CheckIsReviveHealthPopup() {
        if (infoPopup.activeInHierarchy) {
            if (infoText.text == Localization.tankHealthIsRevived) {
                yield return null;
                // yield return null still advances while timeScale is 0, so normal speed returns
                // one frame after the popup closes.
                Time.timeScale = 1f;
            }
        }
        yield return null;
    }

    IEnumerator CheckUnableToConnectPopup() {
        if (infoPopup.activeInHierarchy) {
            if (infoText.text == Localization.unableToConnect) {
                yield return null;
                if (IapManager.instance.panel.activeInHierarchy) {
                    IapManager.instance.panel.SetActive(false);
                }
            }
        }
        yield return null;
    }

    public void ShowTutorialPopup(string msg) {
        tutorialPopup.SetActive(true);
    }

    public void CloseTutorialPopup() {
        tutorialPopup.SetActive(false);
    }



}
