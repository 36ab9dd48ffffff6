/*
 * Drives the shop panel. It reads saved progress from SaveManager, shows tank, platform, spike and
 * shield upgrades with their prices and level gates, and handles the buy buttons. Each purchase
 * compares coins with the price, deducts it, changes the saved state and calls
 * SaveManager.UpdateState; tank purchases then call SetTankValues to refresh. Showing an unlocked
 * tank in SetTankValues also selects it and writes its stats into the save. The purchase methods
 * never check player level or the spike and shield caps themselves; only the buttons' interactable
 * flags, set by SetValues and SetTankValues, enforce these.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    public static ShopManager instance;

    public GameObject panel;

    [Header ("Tanks")]
    public SnapScroll snapScrollTank;
    /// <summary>
    /// Position in playerTanks of the tank on display; SetTankValues sets it and the unlock and
    /// upgrade buttons act on it.
    /// </summary>
    public int index;
    public PlayerTanks[] playerTanks;

    public Text tankNameText;
    public Text firerateText;
    public Text healthText;
    public Image firerateBarImg;
    public Image healthBarImg;

    /// <summary>
    /// Health at which the health bar reaches 0.75 fill, since SetTankValues divides the tank's
    /// health by this value and scales by 0.75.
    /// </summary>
    public float maxHealth;
    /// <summary>
    /// Firerate at which the firerate bar reaches 0.75 fill; SetTankValues divides this by the
    /// tank's firerate, so a lower firerate value gives a fuller bar.
    /// </summary>
    public float minFirerate;
    public float healthPercent;
    public float fireratePercent;
    public Text healthPercentText;
    public Text fireratePercentText;

    public Button tankUnlockButton;
    public Text tankUnlocksAtText;
    public Text tankUnlockCostText;

    public Button tankUpgradeButton;
    public Text tankUpgradeUnlocksAtText;
    public Text tankUpgradeCostText;

    /// <summary>
    /// One indicator per tank upgrade level, colored from imgUpgradeColors: entry 0 for unlit, 1
    /// for reached, 2 for every lit one once the tank is at level 4 or above.
    /// </summary>
    public Image[] tankUpgradeImgs;

    /// <summary>
    /// Needs at least three entries, used as described for the indicators; the shield indicators
    /// use entries 0 and 1.
    /// </summary>
    public Color[] imgUpgradeColors;


    [Header ("Platform")]
    public PlatformLevel platformLevel;
    public Text platformLevelText;
    public Text platformCoinsText;
    public Text platformUnlocksAtText;
    public Button platformBuyButton;

    [Header ("Pregame Topups")]
    public int topupCost;
    public Text topupCostText;

    [Header ("Spikes")]
    public Text spikesCountText;
    public Text spikesCostText;
    public Text spikesUnlocksAtText;
    public Button spikesBuyButton;
    /// <summary>
    /// Flat price per spike, shown both in the shop and on the pregame buy button.
    /// </summary>
    public int spikesCost;
    public Text pregameSpikesCountText;
    public Text pregameSpikesCountCostText;
    public Button pregameSpikesCountBuyButton;

    [Header ("Shield")]
    public PlayerShield playerShield;
    public Text shieldCountText;
    public Text shieldCountCostText;
    public Button shieldCountBuyButton;
    public Text shieldCountUnlocksAtText;
    public int shieldCountCost;
    public Text pregameShieldCountText;
    public Text pregameShieldCountCostText;
    public Button pregameShieldCountBuyButton;

    public Text shieldTimeUnlocksAtText;
    public Text shieldTimeText;
    public Text shieldTimeCostText;
    /// <summary>
    /// shieldTime and shieldTimeCost are indexed by the shield time level being bought in
    /// OnClickShieldTime.
    /// </summary>
    public float[] shieldTime;
    public int[] shieldTimeCost;
    public Button shieldTimeBuyButton;
    public Image[] shieldUpgradeImgs;

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// Start is a coroutine, so the panel hides at once while SetValues, which reads SaveManager,
    /// TankManager and InGameButtons, waits 0.1 s.
    /// </summary>
    IEnumerator Start() {
        panel.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        SetValues();
    }

    /// <summary>
    /// Refreshes the general values and then the saved selected tank before the panel becomes
    /// visible.
    /// </summary>
    public void OnOpen() {
        SetValues();
        SetTankValues(SaveManager.Instance.state.tankSelected);
        panel.SetActive(true);
        AudioManager.instance.buttonClickSound.Play();
        AdManager.instance.HideBannerAd();
    }

    /// <summary>
    /// Fills the tank view for playerTanks[i]. It decides the unlock button from player level and
    /// ownership, shows stats and indicators for the upgrade level, then sets up the upgrade
    /// button.
    /// </summary>
    public void SetTankValues(int i) {
        index = i;
        tankNameText.text = playerTanks[i].playerTankInfo.tankName;
        tankUnlockCostText.text = playerTanks[i].playerTankInfo.unlockCost.ToString();

        // check is tank unlocked
        if (SaveManager.Instance.state.playerLevel >= playerTanks[i].playerTankInfo.unlocksAtLevel) {
            tankUnlocksAtText.gameObject.SetActive(false);
            if(SaveManager.Instance.state.tankUnlocked[i] == true) {
                tankUnlockButton.gameObject.SetActive(false);
                // Viewing an unlocked tank selects it and copies its current-level firerate,
                // health and bullets into the save, so scrolling through unlocked tanks changes
                // the selected tank.
                SaveManager.Instance.state.tankSelected = i;
                SaveManager.Instance.state.firerate = playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]];
                SaveManager.Instance.state.health = playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]];
                SaveManager.Instance.state.bullets = playerTanks[i].playerTankInfo.bullets[SaveManager.Instance.state.tankUpgradeLev[i]];
                SaveManager.Instance.UpdateState();
            } else {
                tankUnlockButton.gameObject.SetActive(true);
                tankUnlockButton.interactable = true;
            }
            
        } else {
            tankUnlockButton.gameObject.SetActive(true);
            tankUnlockButton.interactable = false;
            tankUnlocksAtText.gameObject.SetActive(true);
            tankUnlocksAtText.text = Localization.unlocksAtLevel + " " + playerTanks[i].playerTankInfo.unlocksAtLevel;
        }

        // Every indicator goes back to the unlit color before the branches below light the reached
        // ones.
        for (int j = 0; j < tankUpgradeImgs.Length; j++) {
            tankUpgradeImgs[j].color = imgUpgradeColors[0];
        }

        // set stats
        if (SaveManager.Instance.state.tankUpgradeLev[i] < 4) {
            firerateText.text = (playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]+1] * 1000).ToString();
            healthText.text = playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]+1].ToString("f0");
            // Example: minFirerate 0.2 with a shown firerate of 0.4 gives 0.375 fill; health 150
            // with maxHealth 200 gives 0.5625.
            firerateBarImg.fillAmount = (minFirerate / playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]+1]) * 0.75f;
            healthBarImg.fillAmount = (playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]+1] / maxHealth) * 0.75f;
            // Both percentages compare with tank 0 at level 0. A base firerate of 0.5 against a
            // shown 0.4 gives "+20%", because lower is better; a base health of 100 against 150
            // gives "+50%".
            fireratePercentText.text = "+" + (((playerTanks[0].playerTankInfo.firerate[0] - playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]+1]) / playerTanks[0].playerTankInfo.firerate[0])*100f).ToString("f0") + "%";
            healthPercentText.text = "+" + (((playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]+1] - playerTanks[0].playerTankInfo.health[0])/playerTanks[0].playerTankInfo.health[0])*100f).ToString("f0") + "%";

            // light img
            if (SaveManager.Instance.state.tankUnlocked[i] == true) {
                // An unlocked tank lights lev+1 indicators and a locked one lights lev. At level
                // 0, for example, that is one lit indicator for an owned tank and none for a
                // locked one.
                for (int j = 0; j < SaveManager.Instance.state.tankUpgradeLev[i]+1; j++) {
                    tankUpgradeImgs[j].color = imgUpgradeColors[1];
                }
            } else {
                for (int j = 0; j < SaveManager.Instance.state.tankUpgradeLev[i]; j++) {
                    tankUpgradeImgs[j].color = imgUpgradeColors[1];
                }
            }
        } else {
            firerateText.text = (playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]] * 1000).ToString();
            healthText.text = playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]].ToString("f0");
            firerateBarImg.fillAmount = (minFirerate / playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]]) * 0.75f;
            healthBarImg.fillAmount = (playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]] / maxHealth) * 0.75f;
            fireratePercentText.text = "+" + (((playerTanks[0].playerTankInfo.firerate[0] - playerTanks[i].playerTankInfo.firerate[SaveManager.Instance.state.tankUpgradeLev[i]]) / playerTanks[0].playerTankInfo.firerate[0])*100f).ToString("f0") + "%";
            healthPercentText.text = "+" + (((playerTanks[i].playerTankInfo.health[SaveManager.Instance.state.tankUpgradeLev[i]] - playerTanks[0].playerTankInfo.health[0])/playerTanks[0].playerTankInfo.health[0])*100f).ToString("f0") + "%";

            // light img
            for (int j = 0; j < SaveManager.Instance.state.tankUpgradeLev[i]+1; j++) {
                tankUpgradeImgs[j].color = imgUpgradeColors[2];
            }
        }
     
        // check if tank selectd is unlocked
        if(SaveManager.Instance.state.tankUnlocked[i] == false) {
            tankUpgradeButton.gameObject.SetActive(false);
            return;
        } else {
            tankUpgradeButton.gameObject.SetActive(true);
        }

        // check is tank fully upgraded
        if (SaveManager.Instance.state.tankUpgradeLev[i] == playerTanks[i].playerTankInfo.upgradeUnlocksAt.Length - 1) {
            tankUpgradeButton.gameObject.SetActive(false);
            tankUpgradeUnlocksAtText.gameObject.SetActive(true);
            tankUpgradeUnlocksAtText.text = Localization.fullyUpgraded;
            tankUpgradeButton.interactable = false;
        } else {
            tankUpgradeCostText.text = playerTanks[i].playerTankInfo.upgradeCost[SaveManager.Instance.state.tankUpgradeLev[i]+1].ToString();
            // Example: at lev 1 with upgradeUnlocksAt[2] = 5 and playerLevel 4, the button shows
            // but stays disabled with the level text.
            if (SaveManager.Instance.state.playerLevel >= playerTanks[i].playerTankInfo.upgradeUnlocksAt[SaveManager.Instance.state.tankUpgradeLev[i]+1]) {
                tankUpgradeUnlocksAtText.gameObject.SetActive(false);
                tankUpgradeButton.interactable = true;
            } else {
                tankUpgradeUnlocksAtText.gameObject.SetActive(true);
                tankUpgradeUnlocksAtText.text = Localization.unlocksAtLevel + ""+ " " + playerTanks[i].playerTankInfo.upgradeUnlocksAt[SaveManager.Instance.state.tankUpgradeLev[i]+1];
                tankUpgradeButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Refreshes the platform, top-up, spike and shield displays from the save. It takes the spike
    /// and shield caps from TankManager and their unlock levels from InGameButtons.
    /// </summary>
    public void SetValues() {
        int l = SaveManager.Instance.state.platformLevel;

        // set platform upgrade 
        platformLevelText.text = (platformLevel.platformLevs[l].level+1) + "/3";
        // Example: l = 1 offers platformLevs[2] with its price and level gate, while l = 2 hides
        // the buy button and shows the fully upgraded text.
        if (l < 2) {
            platformBuyButton.gameObject.SetActive(true);
            platformCoinsText.text = platformLevel.platformLevs[SaveManager.Instance.state.platformLevel+1].cost.ToString();
            if (SaveManager.Instance.state.playerLevel >= platformLevel.platformLevs[l+1].unlocksAt) {
                platformUnlocksAtText.gameObject.SetActive(false);
                platformBuyButton.interactable = true;
            } else {
                platformUnlocksAtText.gameObject.SetActive(true);
                platformUnlocksAtText.text = Localization.unlocksAtLevel + "" + " " + platformLevel.platformLevs[l+1].unlocksAt;
                platformBuyButton.interactable = false;
            }
            
        } else {
            platformBuyButton.gameObject.SetActive(false);
            platformUnlocksAtText.gameObject.SetActive(true);
            platformUnlocksAtText.text = Localization.fullyUpgraded;
            platformBuyButton.interactable = false;
        }

        // set pregame topup cost
        topupCostText.text = topupCost.ToString();

        // set spikes values
        spikesCostText.text = spikesCost.ToString();
        pregameSpikesCountCostText.text = spikesCost.ToString();
        spikesCountText.text = SaveManager.Instance.state.spikesCount + "/" + TankManager.instance.maxSpikeCount;
        pregameSpikesCountText.text = SaveManager.Instance.state.spikesCount + "/" + TankManager.instance.maxSpikeCount;
        // Spikes can be bought only once the player reaches spikesLevel and the count is below the
        // cap; the shop and pregame buttons follow the same rule.
        if (SaveManager.Instance.state.playerLevel >= InGameButtons.instance.spikesLevel) {
            spikesUnlocksAtText.gameObject.SetActive(false);
            if (SaveManager.Instance.state.spikesCount < TankManager.instance.maxSpikeCount) {
                spikesBuyButton.interactable = true;
                pregameSpikesCountBuyButton.interactable = true;
            } else {
                spikesBuyButton.interactable = false;
                pregameSpikesCountBuyButton.interactable = false;
            }
        } else {
            spikesUnlocksAtText.gameObject.SetActive(true);
            spikesUnlocksAtText.text = Localization.unlocksAtLevel + "" + " " + InGameButtons.instance.spikesLevel;
            spikesBuyButton.interactable = false;
            pregameSpikesCountBuyButton.interactable = false;
        }

        // set shield values
        shieldCountCostText.text = shieldCountCost.ToString();
        pregameShieldCountCostText.text = shieldCountCost.ToString();

        for (int i = 0; i < shieldUpgradeImgs.Length; i++) {
            shieldUpgradeImgs[i].color = imgUpgradeColors[0];
        }

        shieldCountText.text = SaveManager.Instance.state.shieldCount + "/" + TankManager.instance.maxShieldCount;
        pregameShieldCountText.text = SaveManager.Instance.state.shieldCount + "/" + TankManager.instance.maxShieldCount;
        if (SaveManager.Instance.state.playerLevel >= InGameButtons.instance.shieldLevel) {
            shieldCountUnlocksAtText.gameObject.SetActive(false);
            shieldTimeUnlocksAtText.gameObject.SetActive(false);
            // lev is the saved shield time level and the next purchase is shieldPowerUPs[lev+1];
            // at the last index the current time is shown as fully upgraded.
            int lev = SaveManager.Instance.state.shieldTimeUpLev;
            if (lev < playerShield.shieldPowerUPs.Length -1) {
                shieldTimeBuyButton.gameObject.SetActive(true);
                shieldTimeCostText.text = playerShield.shieldPowerUPs[lev+1].cost.ToString();
                shieldTimeText.text = playerShield.shieldPowerUPs[lev+1].time + "s";
                if (SaveManager.Instance.state.playerLevel >= playerShield.shieldPowerUPs[lev+1].unlocksAt) {
                    shieldTimeUnlocksAtText.gameObject.SetActive(false);
                    shieldTimeBuyButton.interactable = true;
                } else {
                    shieldTimeUnlocksAtText.gameObject.SetActive(true);
                    shieldTimeUnlocksAtText.text = Localization.unlocksAtLevel + "" + " " + playerShield.shieldPowerUPs[lev+1].unlocksAt;
                    shieldTimeBuyButton.interactable = false;
                }

                // All three shield branches light lev+1 indicators, so shieldUpgradeImgs must be
                // longer than the highest saved level.
                for (int i = 0; i < SaveManager.Instance.state.shieldTimeUpLev+1; i++) {
                    shieldUpgradeImgs[i].color = imgUpgradeColors[1];
                }
            } else {
                shieldTimeBuyButton.gameObject.SetActive(false);
                shieldTimeUnlocksAtText.gameObject.SetActive(true);
                shieldTimeUnlocksAtText.text = Localization.fullyUpgraded;
                shieldTimeBuyButton.interactable = false;
                shieldTimeText.text = playerShield.shieldPowerUPs[lev].time + "s";
                for (int i = 0; i < SaveManager.Instance.state.shieldTimeUpLev+1; i++) {
                    shieldUpgradeImgs[i].color = imgUpgradeColors[1];
                }
            }

            if (SaveManager.Instance.state.shieldCount < TankManager.instance.maxShieldCount) {
                shieldCountBuyButton.interactable = true;
                pregameShieldCountBuyButton.interactable = true;
            } else {
                shieldCountBuyButton.interactable = false;
                pregameShieldCountBuyButton.interactable = false;
            }
        } else {
            // Before the shield unlocks, the price and unlock level of shieldPowerUPs[1], the step
            // after level 0, are shown.
            shieldTimeCostText.text = playerShield.shieldPowerUPs[1].cost.ToString();
            shieldCountUnlocksAtText.gameObject.SetActive(true);
            shieldCountUnlocksAtText.text = Localization.unlocksAtLevel + "" + " " + InGameButtons.instance.shieldLevel;
            shieldCountBuyButton.interactable = false;
            shieldTimeUnlocksAtText.gameObject.SetActive(true);
            shieldTimeUnlocksAtText.text = Localization.unlocksAtLevel + "" + " " + playerShield.shieldPowerUPs[1].unlocksAt;
            shieldTimeBuyButton.interactable = false;
            pregameShieldCountBuyButton.interactable = false;

            for (int i = 0; i < SaveManager.Instance.state.shieldTimeUpLev+1; i++) {
                shieldUpgradeImgs[i].color = imgUpgradeColors[1];
            }
        }
    }

    // Tank Buttons
    #region Tank Buttons Methods
    public void OnClickTankUnlock() {
        // After saving, SetTankValues sees the tank as unlocked, so it also selects it and writes
        // its stats. Without enough coins the coins popup opens instead.
        if (SaveManager.Instance.state.coins >= playerTanks[index].playerTankInfo.unlockCost) {
            SaveManager.Instance.state.coins -= playerTanks[index].playerTankInfo.unlockCost;
            SaveManager.Instance.state.tankUnlocked[index] = true;
            SaveManager.Instance.UpdateState();
            SetTankValues(index);
            AudioManager.instance.purchaseSound.Play();
        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }

    public void OnClickTankUpgrade() {
        // Charges for level lev+1. After the increment, SetTankValues writes the new level's
        // firerate, health and bullets into the save, because the tank is already unlocked.
        if (SaveManager.Instance.state.coins >= playerTanks[index].playerTankInfo.upgradeCost[SaveManager.Instance.state.tankUpgradeLev[index]+1]) {
            SaveManager.Instance.state.coins -= playerTanks[index].playerTankInfo.upgradeCost[SaveManager.Instance.state.tankUpgradeLev[index]+1];
            SaveManager.Instance.state.tankUpgradeLev[index]++;
            SaveManager.Instance.UpdateState();
            SetTankValues(index);
            AudioManager.instance.purchaseSound.Play();
        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    #endregion

    // Platform Buttons
    #region Platform Buttons Methods
    public void OnClickUpgradePlatform() {
        if (SaveManager.Instance.state.coins >= platformLevel.platformLevs[SaveManager.Instance.state.platformLevel+1].cost) {
            SaveManager.Instance.state.coins -= platformLevel.platformLevs[SaveManager.Instance.state.platformLevel+1].cost;
            // This purchase does not check the level cap itself; it relies on the button's
            // visibility and interactable state, which UpdateState refreshes.
            SaveManager.Instance.state.platformLevel++;
            SaveManager.Instance.UpdateState();
            AudioManager.instance.purchaseSound.Play();
        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    #endregion

    // Spike Buttons
    #region Spike Button Methods
    public void OnClickSpikesCount() {
        // Nothing here checks maxSpikeCount; the cap comes from the interactable state that
        // SetValues gives the two spike buttons.
        if (SaveManager.Instance.state.coins >= spikesCost) {
            SaveManager.Instance.state.coins -= spikesCost;
            SaveManager.Instance.state.spikesCount++;
            SaveManager.Instance.UpdateState();
            AudioManager.instance.purchaseSound.Play();
        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    #endregion

    // Shield Buttons
    #region Shield Button Methods
    public void OnClickShieldCount() {
        // As with spikes, maxShieldCount is only enforced through the buttons' interactable state
        // from SetValues.
        if (SaveManager.Instance.state.coins >= shieldCountCost) {
            SaveManager.Instance.state.coins -= shieldCountCost;
            SaveManager.Instance.state.shieldCount++;
            SaveManager.Instance.UpdateState();
            AudioManager.instance.purchaseSound.Play();
        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }

    public void OnClickShieldTime() {
        // Both arrays are read at the level being bought, before the saved level increments. At
        // level 0, for example, it charges shieldTimeCost[1] and stores shieldTime[1].
        if (SaveManager.Instance.state.coins >= shieldTimeCost[SaveManager.Instance.state.shieldTimeUpLev+1]) {
            SaveManager.Instance.state.coins -= shieldTimeCost[SaveManager.Instance.state.shieldTimeUpLev+1];
            SaveManager.Instance.state.shieldTime = shieldTime[SaveManager.Instance.state.shieldTimeUpLev+1];
            SaveManager.Instance.state.shieldTimeUpLev++;
            SaveManager.Instance.UpdateState();
            AudioManager.instance.purchaseSound.Play();

        } else {
            PopupManager.instance.ShowCoinsPopup();
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    #endregion

    // Open Close Methods
    #region Open Close Buttons Methods
    public void OnClose() {
        // MenuScreen resets the screens and destroys the tank before the shop panel hides.
        UIManager.instance.MenuScreen();
        panel.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }
    #endregion
}
