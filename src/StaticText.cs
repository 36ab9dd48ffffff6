/*
 * Puts the localized string for its key into the Text component on the same object, two frames
 * after the object starts or is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaticText : MonoBehaviour {

    public StaticTextKey staticTextKey;

    private void Start() {
        StartCoroutine(SetText());
    }

    /// <summary>
    /// On first activation both OnEnable and Start start the coroutine, so the text is written
    /// twice; later activations run only this one.
    /// </summary>
    private void OnEnable() {
        StartCoroutine(SetText());
    }

    IEnumerator SetText() {
        yield return null;
        yield return null;
        // Needs a Text component on this GameObject; without one GetComponent returns null and
        // setting text throws.
        this.GetComponent<Text>().text = Localization.instance.GetString(staticTextKey);
    }

}

/// <summary>
/// Keys of the static labels, one for each case of Localization.GetString.
/// </summary>
public enum StaticTextKey {
    level, highscore, coins, options, sound, rateUs, contactUs, tutorial, spikes, shield, time, score,
    continu, reviveTankHealth, watchAd, skip, buy, upgrade, bonusCoins, firerate, health,
    youDontHaveEnoughCoins, cancle, okay, noads, restorePurchases, watchAdForFreeCoins, inappPurchase,
    milliSec, extraLife, tip, removeAllAds, restore, combo, tapToShoot, shootParafoxersBeforeTheyLand,
    platformHeight, onlyNoAdsWillBeRestored, healthInGameTutorial, spikesInGameTutorial, shieldInGameTutorial
}
