/*
 * Runs the end-of-round screens for a win, a loss and a quit, awards bonus coins and records the
 * career highscore. A win slows time briefly, then raises the player level and, if that level has
 * a new item, fills a panel showing the unlocked power-up, tank, upgrade, platform or enemy. For
 * buyable unlocks, OnNewItems stores the cost, a kind key and a tank index through BuyButton.
 * OnClickBuyButton later reads them, either sending the player to the shop popup when a
 * prerequisite is missing or calling the matching ShopManager purchase. OnEnable clears this buy
 * state for each round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameOver : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake, so other scripts can reach the end-of-round screen.
    /// </summary>
    public static GameOver instance;
    public GameObject pauseButton;
    public Text bonusCoinsText;

    [Header ("New Items")]
    public bool[] isNewItemPresent;
    public Text mainTitleText;
    public GameObject objPanel;
    public GameObject newItemsPanel;
    public GameObject newItemsContainerGo;
    public Image newItemsImage;
    public Sprite[] newItemsSprite;
    public Sprite[] newItemTankSprite;
    public Text newItemsTitleText;
    public Text newItemsInfoText;
    public Text newItemsLevText;
    public Text newItemsLevText2;
    public Text titleText;//Congrats on title
    public Text gameCompletedInfoText;
    public Image[] upgradeLevImgs;
    public Image[] upgradeLevImgs2;
    public Color[] upgradeColors;
    public int buyCost;
    public GameObject buyButton;//enabled when new item (except spikes & shield) is unlocked
    public Text costText;
    public Text buyText;
    public GameObject shopBell;

    /// <summary>
    /// Set when the unlocked tier needs an earlier purchase. It is only cleared in OnEnable, so one
    /// such match blocks the direct buy for the whole panel.
    /// </summary>
    private bool toShop;
    /// <summary>
    /// Tank index passed to ShopManager for tank unlocks and upgrades. It is 0 for the shield and
    /// platform.
    /// </summary>
    private int index;
    /// <summary>
    /// Key that picks the purchase branch in OnClickBuyButton: "Shield", "Tank", "TankUpgrade" or
    /// "Platform". When empty, nothing is bought.
    /// </summary>
    public string buyButtonInfo = string.Empty;
    private string buyBtnPopupString = string.Empty;

    void Awake ()
    {
        instance = this;
    }

    void OnEnable ()
    {
        // Restores the pause button and clears all buy state left from the previous round's unlock
        // panel.
        pauseButton.SetActive (true);
        buyButton.SetActive (false);
        shopBell.SetActive (false);
        buyButtonInfo = string.Empty;
        buyCost = 0;
        toShop = false;
        buyBtnPopupString = string.Empty;
    }

    //On Game Win
    public void OnGameWin ()
    {
        pauseButton.SetActive (false);
        InGameTutorialManager.instance.TutorialCompleted ();
        // Time runs at a tenth of normal speed during the win sting. ShowLevelUp sets it back to
        // 1.
        Time.timeScale = 0.1f;
        StartCoroutine (ShowLevelUp ());
    }

    //On Quit
    public void OnQuit ()
    {
        // Marking the tank dead stops GameController from counting any more points or time.
        // StopAllCoroutines cancels a pending ShowGameOver or ShowLevelUp, so the screen is not
        // shown twice.
        TankHealth.instance.isDead = true;
        StopAllCoroutines ();
        Time.timeScale = 1f;
        pauseButton.SetActive (false);
        objPanel.SetActive (true);
        newItemsPanel.SetActive (false);
        mainTitleText.text = Localization.objectives;
        BonusCoins ();
        UIManager.instance.GameOverScreen ();
        // Reports the stored career highscore as it is. This path doesn't compare it against the
        // current score first.
        Leaderboard.instance.ReportScore (SaveManager.Instance.state.careerHighscore);
    }

    //On Game Over
    public void OnGameOver ()
    {
        pauseButton.SetActive (false);
        InGameTutorialManager.instance.TutorialCompleted ();
        // The highscore is saved at once, before the 1.5 second delay in ShowGameOver.
        if (SaveManager.Instance.state.careerHighscore < GameController.instance.score)
        {
            SaveManager.Instance.state.careerHighscore = GameController.instance.score;
        }
        SaveManager.Instance.UpdateState ();
        StartCoroutine (ShowGameOver ());
    }

    IEnumerator ShowGameOver ()
    {
        // Scaled time, so this delay would stretch if timeScale were still slowed.
        yield return new WaitForSeconds (1.5f);
        AudioManager.instance.gameOverStingSound.Play ();
        objPanel.SetActive (true);
        newItemsPanel.SetActive (false);
        mainTitleText.text = Localization.objectives;
        BonusCoins ();
        UIManager.instance.GameOverScreen ();
        if (SaveManager.Instance.state.careerHighscore < GameController.instance.score)
        {
            SaveManager.Instance.state.careerHighscore = GameController.instance.score;
        }
        Leaderboard.instance.ReportScore (SaveManager.Instance.state.careerHighscore);
        SaveManager.Instance.UpdateState ();
    }

    IEnumerator ShowLevelUp ()
    {
        AudioManager.instance.winStingSound.Play ();
        // With timeScale at 0.1, these 0.15 scaled seconds last about 1.5 real seconds.
        yield return new WaitForSeconds (0.15f);
        Time.timeScale = 1f;
        BonusCoins ();
        UIManager.instance.GameOverScreen ();
        if (SaveManager.Instance.state.careerHighscore < GameController.instance.score)
        {
            SaveManager.Instance.state.careerHighscore = GameController.instance.score;
        }
        Leaderboard.instance.ReportScore (SaveManager.Instance.state.careerHighscore);
        // The level is raised and saved before the lookup, so the unlock panel describes the level
        // the player has just reached.
        SaveManager.Instance.state.playerLevel++;
        SaveManager.Instance.UpdateState ();
        if (isNewItemPresent[SaveManager.Instance.state.playerLevel])
        {
            OnNewItems (SaveManager.Instance.state.playerLevel);
        }
        else
        {
            objPanel.SetActive (true);
            newItemsPanel.SetActive (false);
            mainTitleText.text = Localization.objectives;
        }
    }

    public void BonusCoins ()
    {
        // One bonus coin per 6 points, rounded down. Example: a score of 125 gives 20 coins, added
        // to the saved total at once.
        int extraCoins = (int)(GameController.instance.score / 6f);
        SaveManager.Instance.state.coins += extraCoins;
        SaveManager.Instance.UpdateState ();
        //UpdateBonusCoinsText
        bonusCoinsText.text = extraCoins.ToString ();
    }

    //On Click Home
    public void OnClickHome ()
    {
        UIManager.instance.MenuScreen ();
        AudioManager.instance.buttonClickSound.Play ();
        AdManager.instance.ShowInterstitialAd ();
    }

    //OnClickPlay
    public void OnClickPlay ()
    {
        UIManager.instance.PregameScreen ();
        AudioManager.instance.buttonClickSound.Play ();
        AdManager.instance.ShowInterstitialAd ();
    }

    public void OnClickShop ()
    {
        ShopManager.instance.OnOpen ();
        AdManager.instance.ShowInterstitialAd ();
    }

    //On Click Restart
    public void OnClickRestart ()
    {
        UIManager.instance.Restart ();
        AudioManager.instance.buttonClickSound.Play ();
        AdManager.instance.ShowInterstitialAd ();
    }

    //On New Items
    public void OnNewItems (int level)
    {
        // Clears every field that the checks below may fill, so nothing from an earlier panel
        // remains.
        objPanel.SetActive (false);
        newItemsPanel.SetActive (true);
        newItemsContainerGo.SetActive (true);
        gameCompletedInfoText.text = string.Empty;
        costText.gameObject.SetActive (false);
        for (int i = 0; i < upgradeLevImgs.Length; i++)
        {
            upgradeLevImgs[i].color = upgradeColors[0];
            upgradeLevImgs2[i].color = upgradeColors[0];
        }
        newItemsLevText.text = string.Empty;
        newItemsLevText2.text = string.Empty;
        // The checks run in order, and a later match overwrites the texts and sprite of an earlier
        // one. The game-completed check at the end has the final say on the titles.
        if (level == InGameButtons.instance.spikesLevel)
        {
            mainTitleText.text = Localization.newPowerupUnlocked;
            newItemsTitleText.text = Localization.spikes;
            newItemsInfoText.text = Localization.useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform;
            buyButton.SetActive (false);
            newItemsImage.sprite = newItemsSprite[0];
        }
        if (level == InGameButtons.instance.shieldLevel)
        {
            mainTitleText.text = Localization.newPowerupUnlocked;
            newItemsTitleText.text = Localization.shield;
            newItemsInfoText.text = Localization.useShieldToSafeguardYourTankFromIncomingFire;
            buyButton.SetActive (false);
            newItemsImage.sprite = newItemsSprite[1];
        }
        // Shield tier i unlocks at its own level. The bars light up i + 1 segments, and the buy
        // needs shieldTimeUpLev to equal i - 1, meaning the tier before was bought.
        for (int i = 0; i < ShopManager.instance.playerShield.shieldPowerUPs.Length; i++)
        {
            if (level == ShopManager.instance.playerShield.shieldPowerUPs[i].unlocksAt)
            {
                mainTitleText.text = Localization.newUpgradeUnlocked;
                newItemsTitleText.text = Localization.shield + " (" + Localization.level + " " + (i + 1).ToString () + ")";
                newItemsInfoText.text = Localization.upgradeYourShieldPowerForItToLast + " " + ShopManager.instance.playerShield.shieldPowerUPs[i].time + " " + Localization.seconds;
                newItemsLevText2.text = ShopManager.instance.playerShield.shieldPowerUPs[i].time + "s";
                for (int j = 0; j < upgradeLevImgs2.Length; j++)
                {
                    upgradeLevImgs2[j].color = upgradeColors[1];
                }
                // Example: for the second tier (i = 1), every bar is first set to the locked
                // color, then the first two get the unlocked color.
                for (int k = 0; k < (i + 1); k++)
                {
                    upgradeLevImgs2[k].color = upgradeColors[2];
                }
                newItemsImage.sprite = newItemsSprite[1];
                if (SaveManager.Instance.state.shieldTimeUpLev != (i - 1))
                {
                    toShop = true;
                    buyBtnPopupString = Localization.previousUpgradeTierNotBoughtBuyItFirstFromShop;
                }
                buyButton.SetActive (true);
                // The shield is not per tank, so the index passed is 0.
                BuyButton (ShopManager.instance.playerShield.shieldPowerUPs[i].cost, Localization.upgrade, 0);
                buyButtonInfo = "Shield";
                shopBell.SetActive (true);
            }
        }
        for (int i = 0; i < ShopManager.instance.playerTanks.Length; i++)
        {
            if (level == ShopManager.instance.playerTanks[i].playerTankInfo.unlocksAtLevel)
            {
                mainTitleText.text = Localization.newTankUnlocked;
                newItemsTitleText.text = ShopManager.instance.playerTanks[i].playerTankInfo.tankName;
                newItemsInfoText.text = Localization.buyYourselfANewTankWithHigherFirerateAndMoreHealth;
                newItemsLevText.text = Localization.newtank;
                for (int j = 0; j < upgradeLevImgs.Length; j++)
                {
                    upgradeLevImgs[j].color = upgradeColors[1];
                }
                // A new tank lights only the first bar, showing it at its base tier.
                for (int j = 0; j < 1; j++)
                {
                    upgradeLevImgs[j].color = upgradeColors[2];
                }
                newItemsImage.sprite = newItemTankSprite[i];
                buyButton.SetActive (true);
                BuyButton (ShopManager.instance.playerTanks[i].playerTankInfo.unlockCost, Localization.buy, i);
                buyButtonInfo = "Tank";
                shopBell.SetActive (true);
            }
        }
        for (int i = 0; i < ShopManager.instance.playerTanks.Length; i++)
        {
            for (int j = 0; j < ShopManager.instance.playerTanks[i].playerTankInfo.upgradeUnlocksAt.Length; j++)
            {
                if (level == ShopManager.instance.playerTanks[i].playerTankInfo.upgradeUnlocksAt[j])
                {
                    mainTitleText.text = Localization.newUpgradeUnlocked;
                    newItemsTitleText.text = ShopManager.instance.playerTanks[i].playerTankInfo.tankName;
                    newItemsInfoText.text = Localization.upgradeYourTankToIncreaseItsFirerateAndOverallHealth;
                    newItemsLevText.text = Localization.level + (j + 1).ToString ();
                    for (int k = 0; k < upgradeLevImgs.Length; k++)
                    {
                        upgradeLevImgs[k].color = upgradeColors[1];
                    }
                    for (int k = 0; k < (j + 1); k++)
                    {
                        upgradeLevImgs[k].color = upgradeColors[2];
                    }
                    newItemsImage.sprite = newItemTankSprite[i];
                    // Buying a tank upgrade needs the tank to be owned, and then needs the tier
                    // before this one (j - 1) to be bought. Each case has its own popup message.
                    if (!SaveManager.Instance.state.tankUnlocked[i])
                    {
                        toShop = true;
                        buyBtnPopupString = ShopManager.instance.playerTanks[i].playerTankInfo.tankName + " " + Localization.notBoughtBuyItFirstFromShop;
                    }
                    else if (SaveManager.Instance.state.tankUpgradeLev[i] != (j - 1))
                    {
                        toShop = true;
                        buyBtnPopupString = Localization.previousUpgradeTierNotBoughtBuyItFirstFromShop;
                    }
                    buyButton.SetActive (true);
                    BuyButton (ShopManager.instance.playerTanks[i].playerTankInfo.upgradeCost[j], Localization.upgrade, i);
                    buyButtonInfo = "TankUpgrade";
                    shopBell.SetActive (true);
                }
            }
        }
        for (int i = 0; i < ShopManager.instance.platformLevel.platformLevs.Length; i++)
        {
            if (level == ShopManager.instance.platformLevel.platformLevs[i].unlocksAt)
            {
                mainTitleText.text = Localization.newUpgradeUnlocked;
                newItemsTitleText.text = Localization.platform + " (" + Localization.level + " " + (i + 1) + ")";
                newItemsInfoText.text = Localization.increaseTheHeightOfYourTankPlatform;
                // Only platform tiers 1 and 2 have their own image. Tier 0 keeps whatever sprite
                // was set before.
                if (i == 1)
                {
                    newItemsImage.sprite = newItemsSprite[2];
                }
                if (i == 2)
                {
                    newItemsImage.sprite = newItemsSprite[3];
                }
                if (SaveManager.Instance.state.platformLevel != (i - 1))
                {
                    toShop = true;
                    buyBtnPopupString = Localization.previousUpgradeTierNotBoughtBuyItFirstFromShop;
                }
                buyButton.SetActive (true);
                BuyButton (ShopManager.instance.platformLevel.platformLevs[i].cost, Localization.upgrade, 0);
                buyButtonInfo = "Platform";
                shopBell.SetActive (true);
            }
        }
        //Enemy Plane Unlocked
        if (level == EnemySpawn.instance.planeSpawnLevel)
        {
            mainTitleText.text = Localization.newOpponentUnlocked;
            newItemsTitleText.text = Localization.combatBomber;
            newItemsInfoText.text = Localization.bewareOfTheseFighterJetsWhoWillTryToDestryYou;
            newItemsImage.sprite = newItemsSprite[4];
        }
        //Enemy Hover Unlocked
        if (level == EnemySpawn.instance.hoverSpawnLevel)
        {
            mainTitleText.text = Localization.newOpponentUnlocked;
            newItemsTitleText.text = Localization.ufo;
            newItemsInfoText.text = Localization.ufoInfo;
            newItemsImage.sprite = newItemsSprite[5];
        }
        //Game Completed
        if (level == Objectives.instance.gameObjectives.Length)
        {
            // At the final level the item container is hidden and completion texts take over, even
            // if an item matched above.
            newItemsContainerGo.SetActive (false);
            titleText.text = Localization.congratulations;
            mainTitleText.text = Localization.gameCompleted;
            gameCompletedInfoText.text = Localization.gameCompleteInfo;
        }
    }

    public void BuyButton (int cost, string buyString, int i)
    {
        // Stores the cost and tank index that OnClickBuyButton uses, and shows the price label.
        costText.text = cost.ToString ();
        costText.gameObject.SetActive (true);
        buyCost = cost;
        buyText.text = buyString;
        index = i;
    }

    public void OnClickBuyButton ()
    {
        // A missing prerequisite only shows the explaining popup. No coins are spent and the
        // button stays visible.
        if (toShop)
        {
            PopupManager.instance.ShowGameOverBuyBtnPopup (buyBtnPopupString);
            AudioManager.instance.buttonClickSound.Play ();
            return;
        }
        // Coins are checked against the stored cost here. The purchase itself is done by the
        // ShopManager methods.
        if (SaveManager.Instance.state.coins >= buyCost)
        {
            switch (buyButtonInfo)
            {
                case "Shield":
                    ShopManager.instance.OnClickShieldTime ();
                    break;
                case "Tank":
                    ShopManager.instance.index = index;
                    ShopManager.instance.OnClickTankUnlock ();
                    break;
                case "TankUpgrade":
                    ShopManager.instance.index = index;
                    ShopManager.instance.OnClickTankUpgrade ();
                    break;
                case "Platform":
                    // The tank is destroyed before the platform upgrade and spawned again after,
                    // so it appears on the new platform height.
                    TankManager.instance.DestroyTank ();
                    ShopManager.instance.OnClickUpgradePlatform ();
                    TankManager.instance.SpawnTank ();
                    break;
            }
            // Hides the button once a purchase branch has run, so a second tap can't buy again.
            buyButton.SetActive (false);
        }
        else
        {
            PopupManager.instance.ShowCoinsPopup ();
            AudioManager.instance.buttonClickSound.Play ();
        }
    }
}
