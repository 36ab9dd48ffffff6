/*
 * End-to-end checks of how a round ends, driven through the Play harness with text commands such
 * as tap, wait and click, and read back through the text that show returns. Won starts a round and
 * repeats tap until every objective is met, with 360 as the limit passed to Until. The other tests
 * either reuse it or force a loss with TankHealth.instance.OnDead. The assertions tie the screen
 * text to saved state: coins equal the score divided by 6 with integer division, along with the
 * player level, upgrade tiers, career high score, leaderboard and the ads recorded in
 * StandIn.AdsShown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>Level 1 played by tapping until every objective is met.</summary>
    static Play Won()
    {
        var play = new Play();
        play.StartRound();
        Assert.True(play.Until(() => InGameObjectives.instance.gameWin, 360, "tap"));
        play.Do("wait 2");
        return play;
    }

    [Fact]
    public void J11_meeting_every_objective_wins_the_level_and_offers_the_new_item()
    {
        using var play = Won();
        var win = play.Show();
        Assert.StartsWith("screen: gameover", win);
        Assert.Contains("InGameObjectives.gameOverPanelTitleText: LEVEL UP", win);
        Assert.Equal(2, play.State.playerLevel);
        // Integer division, so a score of 125 gives 20 coins.
        int bonus = GameController.instance.score / 6;
        Assert.Equal(bonus, play.State.coins);
        Assert.Contains("GameOver.bonusCoinsText: " + bonus, win);
        Assert.Contains("GameOver.mainTitleText: NEW UPGRADE UNLOCKED IN THE SHOP", win);
        Assert.Contains("GameOver.costText: 100", win);
        Assert.Contains("GameOver.OnClickPlay", win);
        // Key C plus buying the 100-coin item nets +900, so key C adds 1000 coins, matching the
        // 1000 + bonus checked in the shop-redirect test.
        play.Do("key C");
        var bought = play.Do("click GameOver.OnClickBuyButton", "show");
        Assert.Equal(1, play.State.tankUpgradeLev[0]);
        Assert.Equal(bonus + 900, play.State.coins);
        Assert.DoesNotContain("GameOver.OnClickBuyButton", bought);
    }

    [Fact]
    public void Objective_rows_count_up_in_game_and_in_pause()
    {
        using var play = new Play();
        play.StartRound();
        play.Do("wait 3");
        Assert.Contains("InGameObjectives.ingameObjectivesText[1]: TIME  3/15", play.Show());
        Assert.Contains("InGameObjectives.pauseObjectivesText[1]: SURVIVE FOR 15 SECONDS (3/15)", play.Do("click PauseManager.OnClickPause", "show"));
        // Resumes, then waits 13 more seconds, bringing the total past the 15-second objective.
        play.Do("click PauseManager.OnClickPause", "wait 13");
        Assert.True(InGameObjectives.instance.objectivesCompleted[1]);
        Assert.Contains("InGameObjectives.ingameObjectivesText[1]: TIME  15/15", play.Show());
        // Meeting the time objective alone does not win the level.
        Assert.False(InGameObjectives.instance.gameWin);
    }

    [Fact]
    public void A_new_item_whose_earlier_tier_is_missing_sends_the_player_to_the_shop()
    {
        using var play = Won();
        play.Do("key C");
        // Offers a tier whose earlier tier was never bought, so the buy is refused and tier and
        // coins stay unchanged.
        GameOver.instance.OnNewItems(3);
        var offer = play.Do("click GameOver.OnClickBuyButton", "show");
        Assert.Contains("PopupManager.buyBtnText: Previous upgrade tier not bought! buy it first from shop?", offer);
        Assert.Equal(0, play.State.tankUpgradeLev[0]);
        Assert.Equal(1000 + GameController.instance.score / 6, play.State.coins);
    }

    [Fact]
    public void J12_the_tank_explodes_and_the_game_over_screen_keeps_the_score()
    {
        using var play = new Play();
        play.Levels(2);
        play.StartRound();
        // Taps spaced 0.15 s apart to score before the tank dies.
        for (int i = 0; i < 40; i++)
            play.Do("tap", "wait 0.15");
        Assert.True(GameController.instance.score > 0);
        Assert.True(play.Until(() => TankHealth.instance.isDead, 480));
        int score = GameController.instance.score;
        var over = play.Do("wait 2", "show");
        Assert.StartsWith("screen: gameover", over);
        Assert.Contains("InGameObjectives.gameOverPanelTitleText: GAME OVER", over);
        Assert.Contains("GameController.gameOverScoreText: " + score, over);
        Assert.Equal(score / 6, play.State.coins);
        // The first game's score becomes the career high score and the single leaderboard's best.
        Assert.Equal(score, play.State.careerHighscore);
        Assert.Equal(score, StandIn.LeaderboardScores.Values.Single().Max());
        Assert.Contains("GameOver.OnClickRestart", over);
        Assert.Contains("screen: pregame", play.Do("click GameOver.OnClickRestart", "show"));
    }

    static void QuickGame(Play play)
    {
        play.StartRound();
        TankHealth.instance.OnDead();
        play.Do("wait 2", "click GameOver.OnClickHome");
    }

    [Fact]
    public void An_interstitial_shows_every_third_game_unless_ads_are_removed()
    {
        using var play = new Play();
        // Six games give two interstitials, in the third and sixth games.
        for (int i = 0; i < 6; i++)
            QuickGame(play);
        Assert.Equal(new[] { "video", "video" }, StandIn.AdsShown);
        play.State.removeAds = true;
        // With ads removed, three more games add none.
        for (int i = 0; i < 3; i++)
            QuickGame(play);
        Assert.Equal(2, StandIn.AdsShown.Count);
    }
}
