/*
 * Checks the buying side of the game: unlocking and upgrading tanks, buying spikes, shield charges
 * and shield time, the coin store when it can and cannot be reached, ad rewards and ad revives,
 * and the leaderboard. Tests mostly give coins with key C, click through the shop and read saved
 * State; StandIn.SetStore and StandIn.AdsReady control what the store and the ads report.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void J14_shop_browse_unlock_upgrade_and_too_few_coins()
    {
        using var play = new Play();
        // Four levels up gives level 5, the level these shop checks run at.
        play.Levels(4);
        // Key C gives the 1000 coins spent below.
        play.Do("key C", "click ShopManager.OnOpen");
        Assert.Contains("ShopManager.tankNameText: WARDEN", play.Do("click ShopManager.SetTankValues(2)", "show"));
        play.Do("click ShopManager.SetTankValues(1)", "click ShopManager.OnClickTankUnlock");
        Assert.True(play.State.tankUnlocked[1]);
        Assert.Equal(1, play.State.tankSelected);
        // Unlocking tank 1 also selects it and sets health to 70.
        Assert.Equal(70, play.State.health);
        play.Do("click ShopManager.OnClickUpgradePlatform");
        Assert.Equal(1, play.State.platformLevel);
        play.Do("click ShopManager.SetTankValues(0)", "click ShopManager.OnClickTankUpgrade");
        Assert.Equal(1, play.State.tankUpgradeLev[0]);
        // The tank upgrade spends the last of the 1000 coins.
        Assert.Equal(0, play.State.coins);
        var poor = play.Do("click ShopManager.OnClickTankUpgrade", "show");
        // With 0 coins the upgrade opens the coins popup and changes neither the upgrade level nor
        // the coins.
        Assert.Contains("PopupManager.coinsPopup", poor);
        Assert.Equal(1, play.State.tankUpgradeLev[0]);
        Assert.Equal(0, play.State.coins);
        Assert.StartsWith("screen: menu", play.Do("click PopupManager.ClosePopUp", "click ShopManager.OnClose", "show"));
        Assert.DoesNotContain("ShopManager.panel", play.Show());
    }

    [Fact]
    public void Spikes_shield_charges_and_shield_time_are_bought_once_unlocked()
    {
        using var play = new Play();
        // Nine levels up gives level 10, where spikes and shield can be bought.
        play.Levels(9);
        play.State.spikesCount = 3;
        play.State.shieldCount = 4;
        play.Do("key C", "click MenuManager.OnClickMenuPlay");
        // Spikes are shown as count out of a maximum of 5.
        Assert.Contains("ShopManager.pregameSpikesCountText: 3/5", play.Show());
        play.Do("click ShopManager.OnClickSpikesCount", "click ShopManager.OnClickShieldCount");
        // Each purchase adds one: spikes go from 3 to 4 and shield charges from 4 to 5.
        Assert.Equal(4, play.State.spikesCount);
        Assert.Equal(5, play.State.shieldCount);
        // At 5 shield charges the buy button is switched off.
        Assert.Contains("ShopManager.OnClickShieldCount [off]", play.Show());
        play.Do("click PreGameManager.OnClickBack", "click ShopManager.OnOpen", "click ShopManager.OnClickShieldTime");
        // One shield-time purchase sets the time to 7 and its level to 1.
        Assert.Equal(7, play.State.shieldTime);
        Assert.Equal(1, play.State.shieldTimeUpLev);
        // Spikes and shield charges cost 50 each and shield time 300, leaving 600 of the 1000
        // coins.
        Assert.Equal(1000 - 50 - 50 - 300, play.State.coins);
        Assert.Contains("ShopManager.shieldTimeText: 9s", play.Show());
    }

    [Fact]
    public void J16_coin_shop_says_unable_to_connect_while_the_store_is_unreachable()
    {
        using var play = new Play();
        var contacting = play.Do("click IapManager.OnOpen", "show");
        // While the store is reached, the popup has no close button.
        Assert.Contains("PopupManager.infoText: Contacting Google PlayStore...", contacting);
        Assert.DoesNotContain("PopupManager.ClosePopUp", contacting);
        // After 3 seconds the connection has failed, and a purchase reports it without adding
        // coins.
        var failed = play.Do("wait 3", "click Purchaser.BuyConsumablePack1", "show");
        Assert.Contains("PopupManager.infoText: Unable to Connect. Please check your internet connection", failed);
        Assert.Equal(0, play.State.coins);
        Assert.DoesNotContain("panels:", play.Do("click PopupManager.ClosePopUp", "show"));
    }

    [Fact]
    public void A_store_that_sells_adds_pack_coins_and_removes_ads()
    {
        using var play = new Play();
        // The store is given all five products, with titles and prices, so the shop can fill in
        // its texts and the purchases go through.
        StandIn.SetStore((Purchaser.kProductIDConsumablePack1, "1000 coins", "$0.99"), (Purchaser.kProductIDConsumablePack2, "2500 coins", "$1.99"),
            (Purchaser.kProductIDConsumablePack3, "10000 coins", "$4.99"), (Purchaser.kProductIDConsumablePack4, "25000 coins", "$9.99"),
            (Purchaser.kProductIDNonConsumable, "No ads", "$2.99"));
        var shop = play.Do("click IapManager.OnOpen", "show");
        Assert.Contains("IapManager.pack3CoinsText: 10000", shop);
        Assert.Contains("IapManager.noadsPriceText: $2.99", shop);
        Assert.DoesNotContain("PopupManager.infoPopup", shop);
        // A reachable store never shows the info popup, even after 3 seconds.
        Assert.DoesNotContain("PopupManager.infoPopup", play.Do("wait 3", "show"));
        play.Do("click Purchaser.BuyConsumablePack2");
        // Pack 2 adds 2500 coins to 0.
        Assert.Equal(2500, play.State.coins);
        play.Do("click Purchaser.BuyNonConsumable", "click IapManager.OnClose");
        Assert.True(play.State.removeAds);
        play.Restart();
        Assert.Equal(2500, play.State.coins);
        // Both the coins and the ad removal survive a restart, and the menu drops the ad button.
        Assert.DoesNotContain("Purchaser.BuyNonConsumable", play.Show());
    }

    [Fact]
    public void The_coins_popup_leads_to_the_coin_shop()
    {
        using var play = new Play();
        play.Levels(3);
        // At 0 coins, unlocking tank 1 opens the coins popup.
        play.Do("click ShopManager.OnOpen", "click ShopManager.SetTankValues(1)", "click ShopManager.OnClickTankUnlock");
        var shop = play.Do("click PopupManager.OnClickBuyCoins", "show");
        // Buy coins opens the coin shop and closes the coins popup.
        Assert.Contains("IapManager.panel", shop);
        Assert.DoesNotContain("PopupManager.coinsPopup", shop);
    }

    [Fact]
    public void J17_watching_an_ad_gives_15_coins_unless_none_is_ready()
    {
        using var play = new Play();
        // The failed-store popup that comes after 3 seconds is closed first, so the shop is
        // reopened before the ad is watched.
        var reward = play.Do("click IapManager.OnOpen", "wait 3", "click PopupManager.ClosePopUp", "click IapManager.OnOpen", "click AdManager.CoinsAd", "show");
        Assert.Contains("PopupManager.infoText: You are rewarded with 15 Coins", reward);
        Assert.Equal(15, play.State.coins);
        StandIn.AdsReady = false;
        var none = play.Do("click PopupManager.ClosePopUp", "click AdManager.CoinsAd", "show");
        Assert.Contains("PopupManager.infoText: No Ad currently Available. Please try again later.", none);
        // With no ad ready, coins stay at 15.
        Assert.Equal(15, play.State.coins);
    }

    [Fact]
    public void Reviving_with_an_ad_restores_health_and_resumes_after_the_popup()
    {
        using var play = Play.AtZeroHealth();
        var revived = play.Do("click BulletsHealth.OnClickAdHealth", "show");
        Assert.Contains("PopupManager.infoText: Your Tank Health is revived!", revived);
        Assert.Contains("TankManager.healthText: 50", revived);
        // The round stays paused until the info popup is closed.
        Assert.Equal(0, Time.timeScale);
        play.Do("click PopupManager.ClosePopUp");
        Assert.Equal(1, Time.timeScale);
        Assert.False(TankHealth.instance.isDead);
    }

    [Fact]
    public void J18_the_leaderboard_shows_the_career_high_score()
    {
        using var play = new Play();
        // The leaderboard starts with no scores.
        Assert.Contains("Leaderboard: no scores", play.Do("click MenuManager.OnClickLeaderboard"));
        play.StartRound();
        play.Until(() => GameController.instance.score > 0, 240, "tap");
        int score = GameController.instance.score;
        TankHealth.instance.OnDead();
        play.Do("wait 2", "click GameOver.OnClickHome");
        // After the game ends, the leaderboard lists the local user with this score; carriage
        // returns are stripped so the line ending doesn't matter.
        Assert.Contains("Leaderboard highscore:\n  LocalUser " + score, play.Do("click MenuManager.OnClickLeaderboard").Replace("\r", ""));
    }
}
