/*
 * Runs the tank's combat rules through the scripted Play driver: health running out, reviving with
 * coins or letting the countdown end, the health button, spikes and shield, the in-game tips,
 * crate gifts and the tank's own explosion. Each test issues text commands with Do, reads the
 * screen text from Show, and polls with Until for a condition, then checks saved State and the
 * game's singletons. Time.timeScale is read directly, so a test can tell a paused panel from a
 * running round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// True when some scene object with this exact name is active in the hierarchy; an object that
    /// exists but sits under a switched-off parent does not count.
    /// </summary>
    static bool Panel(string name) => StandIn.SceneObjects.Any(g => g.name == name && g.activeInHierarchy);

    [Fact]
    public void J09_enemy_fire_empties_health_and_coins_revive_the_tank()
    {
        using var play = Play.AtZeroHealth();
        // Key C gives 1000 coins (MenuTests checks 0 becoming 1000), enough to pay for the coin
        // revive below.
        play.Do("key C");
        var panel = play.Show();
        Assert.Contains("TankManager.healthText: 0", panel);
        Assert.Contains("TankManager.hitEffect: red flash", panel);
        Assert.Contains("BulletsHealth.OnClickQuit", panel);
        // The countdown digit must be between 1 and 5 while the panel waits for a choice.
        Assert.Matches("BulletsHealth.timerText: [1-5]", panel);
        // The health panel freezes the round until a choice is made.
        Assert.Equal(0, Time.timeScale);
        var revived = play.Do("click BulletsHealth.OnClickCoinsRevive", "show");
        Assert.DoesNotContain("BulletsHealth.healthPanel", revived);
        Assert.Contains("TankManager.healthText: 50", revived);
        // Reviving cost 100 coins here: 1000 from key C minus 900 left.
        Assert.Equal(900, play.State.coins);
        Assert.Equal(1, Time.timeScale);
        Assert.False(TankHealth.instance.isDead);
    }

    [Fact]
    public void The_revive_countdown_ends_the_game_and_quit_does_at_once()
    {
        using (var play = Play.AtZeroHealth())
        {
            GameController.instance.score = 60;
            // The countdown is left to run out, with up to 24 steps of half a second each for it.
            Assert.True(play.Until(() => TankHealth.instance.isDead, 24, "wait 0.5"));
            Assert.StartsWith("screen: gameover", play.Show());
            BonusAddedOnceAndPanelGone(play);
        }
        using (var play = Play.AtZeroHealth())
        {
            GameController.instance.score = 60;
            // Quit must end the game at once, with no waiting for the countdown.
            Assert.StartsWith("screen: gameover", play.Do("click BulletsHealth.OnClickQuit", "show"));
            Assert.True(TankHealth.instance.isDead);
            BonusAddedOnceAndPanelGone(play);
        }
    }

    /// <summary>
    /// Both ways of dying share these checks, so a timeout and a quit must pay the same bonus and
    /// clear the same panel.
    /// </summary>
    static void BonusAddedOnceAndPanelGone(Play play)
    {
        var over = play.Do("wait 2", "show");
        // Coins rise from 0 to exactly 10 for a score of 60; any second payout would show here as
        // 20.
        Assert.Equal(10, play.State.coins);
        Assert.Contains("GameOver.bonusCoinsText: 10", over);
        Assert.DoesNotContain("BulletsHealth", over);
    }

    [Fact]
    public void Too_few_coins_to_revive_opens_the_coins_popup_and_stops_the_countdown()
    {
        using var play = Play.AtZeroHealth();
        // With 0 coins the revive cannot be paid; waiting 6 seconds outlasts a countdown that
        // starts at 5 or less, so a tank still alive proves the popup stopped it.
        var popup = play.Do("click BulletsHealth.OnClickCoinsRevive", "wait 6", "show");
        Assert.Contains("PopupManager.coinsPopup", popup);
        Assert.False(TankHealth.instance.isDead);
        Assert.Equal(0, play.State.coins);
    }

    [Fact]
    public void The_health_button_opens_the_panel_by_choice_and_back_resumes()
    {
        using var play = new Play();
        // Four levels up brings the player to level 5, where the health button is shown
        // (RoundTests hides it at level 2).
        play.Levels(4);
        play.StartRound();
        var panel = play.Do("click BulletsHealth.OnClickHealth", "show");
        Assert.Contains("BulletsHealth.healthInfoText: Regain health", panel);
        Assert.Contains("BulletsHealth.OnClickClose", panel);
        // Opening the panel by choice pauses the round just like running out of health does.
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("BulletsHealth.healthPanel", play.Do("click BulletsHealth.OnClickClose", "show"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J10_spikes_kill_the_stack_and_the_shield_blocks_fire()
    {
        using var play = new Play();
        play.Levels(8);
        // A large health pool keeps the tank alive while enemies pile up beside it.
        play.State.health = 1000;
        play.StartRound();
        Assert.True(play.Until(() => GameController.instance.standingEnemyNo > 0, 480));
        int stacked = GameController.instance.standingEnemyNo;
        var stack = GameController.instance.standingEnemiesParent.Cast<Transform>().ToList();
        int score = GameController.instance.score;
        var spiked = play.Do("click TankManager.OnSpikes", "show");
        // Unity compares a destroyed object equal to null, so every enemy in the stack must have
        // been destroyed by the spikes.
        Assert.All(stack, enemy => Assert.True(enemy == null));
        // Each stacked enemy scores paraEnemyShotSP; for example, two stacked enemies add twice
        // that amount to the score held before the click.
        Assert.Equal(score + stacked * GameController.instance.paraEnemyShotSP, GameController.instance.score);
        Assert.Equal(stacked, GameController.instance.paraEnemyUsingSpikes);
        Assert.Contains("TankManager.spikesCountText: 4", spiked);
        Assert.Equal(4, play.State.spikesCount);

        float health = TankHealth.instance.currentHealth;
        var shielded = play.Do("click TankManager.OnShield", "show");
        Assert.Contains("TankManager.shieldCountText: 4", shielded);
        Assert.True(TankManager.instance.shields[0].activeSelf);
        // Damage taken while the shield is up must leave health unchanged.
        TankHealth.instance.TakeDamage(10);
        Assert.Equal(health, TankHealth.instance.currentHealth);
        // The shield wears off by itself within 60 polls and hides its object again.
        Assert.True(play.Until(() => !TankManager.instance.isShielded, 60));
        Assert.False(TankManager.instance.shields[0].activeSelf);

        // Spikes stay usable in the next round when the tank dies just after using them.
        play.Do("click TankManager.OnSpikes");
        TankHealth.instance.OnDead();
        play.Do("wait 2", "click GameOver.OnClickRestart", "click PreGameManager.OnClickPreGamePlay", "click TankManager.OnSpikes");
        // The count goes 4 to 3 from the click before death, then to 2 from the click in the new
        // round, so the use before death stays spent and spikes still work after a restart.
        Assert.Equal(2, play.State.spikesCount);
    }

    [Fact]
    public void In_game_tips_health_at_the_first_shot_then_shield_then_spikes_at_the_stack()
    {
        using var play = new Play();
        play.Levels(8);
        play.State.health = 1000;
        play.State.platformLevel = 2;
        // UpdateState applies the raised platform level set directly on State.
        SaveManager.Instance.UpdateState();
        play.StartRound();
        // A shooter placed high above the tank brings on the first enemy shot that triggers the
        // health tip.
        ObjectsPooler.instance.InstantiatePooledObject("ParaEnemyShooter", new Vector3(0, 50, 0), Quaternion.identity);
        var healthButton = InGameTutorialManager.instance.healthPulsator.transform;
        var scale = healthButton.localScale;
        Assert.True(play.Until(() => play.State.healthTutorial, 40, "wait 0.1"));
        var tip = play.Do("wait 0.1", "show");
        // While the health tip shows, the health button pulses and its scale differs from the one
        // saved before.
        Assert.NotEqual(scale, healthButton.localScale);
        // The tip slows the round to a tenth of normal speed rather than stopping it.
        Assert.Contains("time scale: 0.1", tip);
        Assert.Contains("StaticText(healthInGameTutorial): You Lose when Tank Health reaches Zero", tip);
        Assert.True(play.Until(() => play.State.shieldTutorial, 32, "wait 0.5"));
        Assert.Contains("Use Shield to Protect Tank", play.Do("wait 0.1", "show"));
        Assert.True(play.Until(() => Time.timeScale == 1, 24));
        // Once normal speed returns, the button is back to its original scale.
        Assert.Equal(scale, healthButton.localScale);
        // A stack must never exist while the spikes tip is still unshown at this point.
        Assert.False(GameController.instance.standingEnemyNo > 0 && !play.State.spikesTutorial);
        Assert.True(play.Until(() => play.State.spikesTutorial, 360, "wait 0.1"));
        // When the spikes tip appears, a stack is present, so that tip waits for enemies standing
        // beside the tank.
        Assert.True(GameController.instance.standingEnemyNo > 0);
    }

    [Fact]
    public void A_crate_shot_down_gives_a_gift()
    {
        using var play = new Play();
        play.Levels(4);
        play.StartRound();
        TankHealth.instance.currentHealth = 20;
        var crate = ObjectsPooler.instance.InstantiatePooledObject("Crate", new Vector3(0, 40, 0), Quaternion.identity);
        // Taps fire until the crate or its parachute is hit.
        Assert.True(play.Until(() => crate.GetComponent<CratePara>().isCrateShot || crate.GetComponent<CratePara>().isParashuteShot, 80, "tap"));
        // The gift raises health from 20 to 30.
        Assert.True(play.Until(() => TankHealth.instance.currentHealth == 30, 80, "wait 0.1"));
        // Parachute shot away, then the crate shot: it pays once, not again when it lands.
        TankHealth.instance.currentHealth = 20;
        var dropped = ObjectsPooler.instance.InstantiatePooledObject("Crate", new Vector3(0, 40, 0), Quaternion.identity).GetComponent<CratePara>();
        dropped.ParachuteShot();
        dropped.CrateShot();
        play.Do("wait 2.5");
        // Health is 30, not 40, so the crate paid once for being shot and not again on landing.
        Assert.Equal(30, TankHealth.instance.currentHealth);
    }

    [Fact]
    public void The_tank_explosion_hits_landed_troopers()
    {
        using var play = new Play();
        play.StartRound();
        Assert.True(play.Until(() => Play.Count("LandedParaEnemy") > 0, 240, "wait 0.1"));
        // Killing the tank directly, without the revive panel, sets off its explosion.
        TankHealth.instance.OnDead();
        var after = play.Do("wait 0.1", "show");
        // Every landed trooper is gone within a tenth of a second of the explosion.
        Assert.Equal(0, Play.Count("LandedParaEnemy"));
        Assert.Contains("tankExplosionSound", after);
    }
}
