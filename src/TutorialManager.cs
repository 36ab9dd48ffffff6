/*
 * Runs a four-page tutorial panel in which each page pairs a sprite with one text object.
 * OnClickPrev and OnClickNext page through it, and OnTutorialOpen resets it to page 1. Which
 * buttons show depends on UIManager.gameState. From the menu the options panel hides until
 * OnClosePanel; in game buttons[0] shows on pages 1 to 3 and buttons[1] on page 4. Every action
 * plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

    public static TutorialManager instance;

    public GameObject optionsPanel;
    public GameObject panel;
    public Image panelImage;
    public Sprite[] sprites;
    public GameObject[] texts;
    public GameObject[] buttons;
    public Text pgNumText;
    /// <summary>
    /// Pages count from 1 and page n uses sprites[n-1] and texts[n-1], so both arrays need at least
    /// four entries to match the fixed "/4" label.
    /// </summary>
    public int pageNum = 1;

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Start and OnEnable both hide the panel and every page text, so the tutorial is closed until
    /// OnTutorialOpen.
    /// </summary>
    void Start() {
        panel.SetActive(false);
        for (int i = 0; i < texts.Length; i++) {
            texts[i].SetActive(false);
        }
    }

    private void OnEnable() {
        panel.SetActive(false);
        for (int i = 0; i < texts.Length; i++) {
            texts[i].SetActive(false);
        }
    }

    /// <summary>
    /// Every button is first set to its page-1 state: buttons[2] hidden because there is no earlier
    /// page, and buttons[3] shown.
    /// </summary>
    public void OnTutorialOpen() {
        panel.SetActive(true);
        buttons[0].SetActive(false);
        buttons[1].SetActive(false);
        buttons[4].SetActive(false);
        buttons[2].SetActive(false);
        buttons[3].SetActive(true);
        pageNum = 1;
        panelImage.sprite = sprites[pageNum-1];
        pgNumText.text = pageNum + "/4";
        for (int i = 0; i < texts.Length; i++) {
            texts[i].SetActive(false);
        }
        texts[pageNum-1].SetActive(true);
        // From the menu the options panel hides while the tutorial shows. In game, UIManager sets
        // InGame before calling here, so page 1 shows buttons[0].
        if(UIManager.instance.gameState == GameState.Menu) {
            optionsPanel.SetActive(false);
            buttons[4].SetActive(true);
        } else {
            buttons[0].SetActive(true);
            buttons[1].SetActive(false);
        }
    }

    public void OnClickPrev() {
        if (pageNum > 1) {
            pageNum--;
            panelImage.sprite = sprites[pageNum-1];
            pgNumText.text = pageNum + "/4";
            for (int i = 0; i < texts.Length; i++) {
                texts[i].SetActive(false);
            }
            texts[pageNum-1].SetActive(true);

            if (UIManager.instance.gameState == GameState.InGame) {
                if (pageNum == 4) {
                    buttons[0].SetActive(false);
                    buttons[1].SetActive(true);
                } else {
                    buttons[0].SetActive(true);
                    buttons[1].SetActive(false);
                }
            }
        }
        
        // These visibility checks run even when the page did not change, so a click at either end
        // still restores the right state.
        if(pageNum == 1) {
            buttons[2].SetActive(false);
        } else {
            buttons[2].SetActive(true);
        }

        if (pageNum == 4) {
            buttons[3].SetActive(false);
        } else {
            buttons[3].SetActive(true);
        }

        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickNext() {
        // Example: in game, going from page 3 to 4 hides buttons[0], shows buttons[1], and the
        // check below hides buttons[3].
        if (pageNum < 4) {
            pageNum++;
            panelImage.sprite = sprites[pageNum-1];
            pgNumText.text = pageNum + "/4";
            for (int i = 0; i < texts.Length; i++) {
                texts[i].SetActive(false);
            }
            texts[pageNum-1].SetActive(true);

            if (UIManager.instance.gameState == GameState.InGame) {
                if (pageNum == 4) {
                    buttons[0].SetActive(false);
                    buttons[1].SetActive(true);
                } else {
                    buttons[0].SetActive(true);
                    buttons[1].SetActive(false);
                }
            }

        }

        if(pageNum == 1) {
           buttons[2].SetActive(false);
        } else {
            buttons[2].SetActive(true);
        }

        if (pageNum == 4) {
            buttons[3].SetActive(false);
        } else {
            buttons[3].SetActive(true);
        }

        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClosePanel() {
        // Only a tutorial opened from the menu hid the options panel, so only then is it shown
        // again.
        if (UIManager.instance.gameState == GameState.Menu) {
            optionsPanel.SetActive(true);
        }
        panel.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }

}
