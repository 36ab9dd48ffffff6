/*
 * Drives the in-app store panel. OnOpen shows it, starts the purchaser's setup if it is not
 * initialized, and shows the home button only when opened from the menu. ShowContactingPopup shows
 * a waiting popup and starts a three-second timer that switches it to an unable-to-connect message
 * with an OK button. OnInitIAP fills the coin and price texts, stops that timer and closes the
 * popup, so a store that answers in time never shows the failure message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IapManager : MonoBehaviour
{
    public static IapManager instance;

    public GameObject panel;

    public GameObject popup;
    public GameObject popupOkBtn;
    public Text popupText;

    public GameObject homeButton;

    //Products
    [Header("Products")]
    public Text pack1CoinsText;
    public Text pack2CoinsText;
    public Text pack3CoinsText;
    public Text pack4CoinsText;

    public GameObject restoreGo;

    public Text pack1PriceText;
    public Text pack2PriceText;
    public Text pack3PriceText;
    public Text pack4PriceText;
    public Text noadsPriceText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Hidden at start until OnOpen activates it.
        panel.SetActive(false);
    }

    public void OnOpen()
    {
        popup.SetActive(false);

        if (!Purchaser.instance.IsInitialized())
        {
            Purchaser.instance.InitIAP();
        }

        if (UIManager.instance.gameState == GameState.Menu)
        {
            homeButton.SetActive(true);
        }
        else
        {
            homeButton.SetActive(false);
        }

        panel.SetActive(true);
        AudioManager.instance.buttonClickSound.Play();
        restoreGo.SetActive(false);
    }

    public void OnClose()
    {
        PopupManager.instance.ClosePopUp();
        panel.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnInitIAP(string pack1Coins, string pack2Coins, string pack3Coins, string pack4Coins, string pack1Price, string pack2Price, string pack3Price, string pack4Price, string noadsPrice)
    {
        pack1CoinsText.text = pack1Coins;
        pack2CoinsText.text = pack2Coins;
        pack3CoinsText.text = pack3Coins;
        pack4CoinsText.text = pack4Coins;

        pack1PriceText.text = pack1Price;
        pack2PriceText.text = pack2Price;
        pack3PriceText.text = pack3Price;
        pack4PriceText.text = pack4Price;

        noadsPriceText.text = noadsPrice;

        // Cancels any pending WaitForTimeout so a late timeout cannot put the failure message over
        // the filled store.
        StopAllCoroutines();
        CloseContactingPopup();
    }

    public void ShowContactingPopup()
    {
        popup.SetActive(true);
        popupText.text = Localization.contactingGooglePlaystore;
        popupOkBtn.SetActive(false);

        // Each call starts its own timer, so calling twice before OnInitIAP leaves two timers
        // running.
        StartCoroutine(WaitForTimeout());
    }

    IEnumerator WaitForTimeout()
    {
        yield return new WaitForSeconds(3);
        ShowUnableToConnectPopup();
    }

    public void CloseContactingPopup()
    {
        popup.SetActive(false);
    }

    public void ShowUnableToConnectPopup()
    {
        // If the store was closed while waiting, the timeout shows nothing.
        if (!panel.activeInHierarchy)
        {
            return;
        }

        popup.SetActive(true);
        popupText.text = Localization.unableToConnect;
        popupOkBtn.SetActive(true);
    }

}
