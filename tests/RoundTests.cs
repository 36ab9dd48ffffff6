/*
 * Covers one round from start to end: the tutorial that opens level 1, which power-up buttons and
 * platform height each level gets, firing and combos, helicopter waves, planes and the hovercraft,
 * troopers stacking until the tank dies, pause and the back key, and the object pool the enemies
 * and effects come from. Tests start a round with StartRound or through clicks, poll with Until
 * and check Show's screen text together with the game's singletons. Where a spawn depends on a
 * random delay or roll, the test sets EnemySpawn's fields directly so the spawn happens within the
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void J04_play_starts_a_round_with_the_tutorial_at_level_1()
    {
        using var play = new Play();
        var round = play.Do("click MenuManager.OnClickMenuPlay", "click PreGameManager.OnClickPreGamePlay", "show");
        Assert.StartsWith("screen: ingame", round);
        // The tutorial pauses the round until it is skipped.
        Assert.Contains("time scale: 0", round);
        Assert.Contains("TutorialManager.pgNumText: 1/4", round);
        Assert.Contains("TankManager.healthText: 50", round);
        Assert.Contains("TankManager.bulletsRemainingText: 50", round);
        Assert.Contains("InGameObjectives.ingameObjectivesText[0]: PARAFOXERS  0/2", round);
        // With no platform upgrades the tank stands at height 5.
        Assert.Contains("objects: Tank0 (0, 5)", round);
        // Level 1 has no shield button.
        Assert.DoesNotContain("TankManager.OnShield", round);
    }

    [Theory]
    [InlineData(2, "TankManager.OnRefillBullets", "BulletsHealth.OnClickHealth")]
    [InlineData(7, "BulletsHealth.OnClickHealth", "TankManager.OnSpikes")]
    [InlineData(12, "TankManager.OnSpikes", null)]
    public void Power_up_buttons_and_platform_follow_the_level(int level, string shown, string hidden)
    {
        using var play = new Play();
        // Levels(level - 1) makes the player's level equal the given level.
        play.Levels(level - 1);
        play.State.platformLevel = 2;
        // UpdateState applies the platform level set directly on State before the round starts.
        SaveManager.Instance.UpdateState();
        var round = play.StartRound();
        Assert.Contains(shown, round);
        if (hidden != null)
            Assert.DoesNotContain(hidden, round);
        // Platform level 2 lifts the tank to height 15, against 5 in the level-1 round.
        Assert.Contains("Tank0 (0, 15)", round);
        // The stack allowed at platform level 2 is 5, against the 3 that ends the round in J08.
        Assert.Equal(5, GameController.instance.maxStandingEnemy);
    }

    [Fact]
    public void J05_tutorial_pages_and_skip()
    {
        using var play = new Play();
        play.Do("click MenuManager.OnClickMenuPlay", "click PreGameManager.OnClickPreGamePlay");
        var page2 = play.Do("click TutorialManager.OnClickNext", "show");
        Assert.Contains("TutorialManager.pgNumText: 2/4", page2);
        Assert.Contains("Shoot the parafoxers before they land", page2);
        Assert.Contains("TutorialManager.OnClickPrev", page2);
        var page4 = play.Do("click TutorialManager.OnClickNext", "click TutorialManager.OnClickNext", "show");
        Assert.Contains("TutorialManager.pgNumText: 4/4", page4);
        // The last page has no Next button.
        Assert.DoesNotContain("TutorialManager.OnClickNext", page4);
        Assert.Contains("TutorialManager.pgNumText: 3/4", play.Do("click TutorialManager.OnClickPrev", "show"));
        var running = play.Do("click GameController.OnClickSkipPlay", "wait 2", "show");
        Assert.DoesNotContain("TutorialManager.panel", running);
        // The time scale line is absent once the round runs at normal speed.
        Assert.DoesNotContain("time scale", running);
        // The clock reads 2 seconds after a 2-second wait, so it starts counting at the skip.
        Assert.Contains("GameController.timerText: TIME 00:02", running);
    }

    [Fact]
    public void J06_taps_fire_at_the_fire_rate_and_hits_score_with_combos()
    {
        using var play = new Play();
        play.StartRound();
        play.Do("tap", "tap");
        // Two quick taps fire only one bullet because of the fire rate.
        Assert.Equal(1, Play.Count("Bullet"));
        Assert.Contains("sounds: tankShootSound", play.Show());
        string seen = "";
        // Every screen seen is added to seen, so a combo text that shows only between polls is
        // still caught.
        Assert.True(play.Until(() => (seen += play.Show()).Contains("GameController.comboText: 2x"), 240, "tap"));
        // A 2x combo needs at least two kills, whether troopers or helicopters.
        Assert.True(GameController.instance.paratroopersKilled + GameController.instance.helicoptorShot >= 2);
        Assert.Contains("GameController.ingameScoreText: " + GameController.instance.score, play.Show());
    }

    [Fact]
    public void J07_waves_of_helicopters_drop_troopers_in_the_spawn_region()
    {
        using var play = new Play();
        play.StartRound();
        Assert.Contains("EnemySpawn.waveText: WAVE 1", play.Show());
        Assert.True(play.Until(() => Play.Count("ParaEnemy") > 0, 120));
        var trooper = StandIn.SceneObjects.First(g => g.activeInHierarchy && g.name.StartsWith("ParaEnemy"));
        // Troopers appear between -10 and 10 on the x axis.
        Assert.InRange(trooper.transform.position.x, -10f, 10f);
        Assert.Contains("EnemyHeli", play.Show());
        Assert.True(play.Until(() => EnemySpawn.instance.waveNumber == 2, 480, "wait 1"));
        // Helicopters come back from the pool with the chance of a second trooper reset.
        Assert.All(StandIn.SceneObjects.Select(g => g.GetComponent<ParaSpawner>()).Where(s => s != null && s.name.StartsWith("EnemyHeli")),
            s => Assert.Equal(5.5f, s.paraCount2SpawnPercent));
    }

    [Theory]
    [InlineData(10, false)]
    [InlineData(11, true)]
    public void Planes_come_from_level_11(int level, bool planes)
    {
        using var play = new Play();
        play.Levels(level - 1);
        play.StartRound();
        // Past the plane's random delay, with a roll that always picks it where it may come.
        EnemySpawn.instance.planeSpawnPercent = 99;
        EnemySpawn.instance.planeSpawned = false;
        play.Do("wait 12");
        // Level 10 must get no plane and level 11 must get one.
        Assert.Equal(planes, StandIn.SceneObjects.Any(g => g.name.StartsWith("EnemyPlane(") && g.activeInHierarchy));
    }

    [Fact]
    public void The_hovercraft_drops_troopers_until_destroyed()
    {
        using var play = new Play();
        // Fifteen levels up gives level 16.
        play.Levels(15);
        play.StartRound();
        // The hovercraft's turn comes at once rather than after its random delay and roll.
        EnemySpawn.instance.hoverSpawnPercent = 99;
        EnemySpawn.instance.hoverSpawned = false;
        Assert.True(play.Until(() => Play.Count("EnemyHoverCraft") > 0, 60, "wait 0.5"));
        var hover = StandIn.SceneObjects.First(g => g.activeInHierarchy && g.name.StartsWith("EnemyHoverCraft"));
        Assert.True(play.Until(() => Play.Count("ParaEnemy") > 0, 40, "wait 0.2"));
        // Twenty hits of 1 damage each destroy the hovercraft.
        for (int i = 0; i < 20; i++)
            hover.GetComponent<EnemyHover>().TakeDamage(1);
        Assert.True(play.Until(() => GameController.instance.hoverDestroyed == 1, 40, "wait 0.5"));
        // After destruction the spawner no longer counts a hovercraft in play.
        Assert.False(EnemySpawn.instance.hoverInGame);
    }

    [Fact]
    public void J08_landed_troopers_stack_on_the_hill_and_a_full_stack_ends_the_round()
    {
        using var play = new Play();
        play.StartRound();
        Assert.True(play.Until(() => Play.Count("LandedParaEnemy") > 0, 240));
        Assert.True(play.Until(() => GameController.instance.standingEnemyNo == 1, 80, "wait 0.1"));
        // The first trooper to stand takes the hill place at (-12, 2).
        Assert.Contains("StandingParaEnemy (-12, 2)", play.Show());
        Assert.True(play.Until(() => TankHealth.instance.isDead, 360));
        // The round ends at a stack of 3.
        Assert.Equal(3, Play.Count("StandingParaEnemy"));
        Assert.StartsWith("screen: gameover", play.Do("wait 2", "show"));
    }

    [Fact]
    public void J13_pause_resume_restart_back_key_and_focus()
    {
        using var play = new Play();
        play.StartRound();
        var paused = play.Do("click PauseManager.OnClickPause", "show");
        Assert.StartsWith("screen: ingame, pause", paused);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("InGameObjectives.pauseObjectivesText[0]: KILL 2 PARAFOXERS (0/2)", paused);
        play.Do("key Escape");
        // Escape unpauses the round.
        Assert.Equal(1, Time.timeScale);
        play.Do("focus off");
        // Losing focus pauses the round again.
        Assert.StartsWith("screen: ingame, pause", play.Show());
        Assert.StartsWith("screen: pregame", play.Do("click PauseManager.OnClickPauseRestart", "show"));
        play.Do("key Escape");
        // Escape on pregame goes back to the menu.
        Assert.StartsWith("screen: menu", play.Show());
        Assert.False(play.Player.Quit);
        play.Do("key Escape");
        // Escape on the menu, with no panel open, quits.
        Assert.True(play.Player.Quit);
    }

    [Fact]
    public void The_back_key_presses_the_first_visible_back_button()
    {
        using var play = new Play();
        play.Do("click SettingsManager.OnOpen", "click SettingsManager.OnClickTutorial", "key Escape");
        // The first Escape closes only the top panel, the tutorial, and leaves settings open.
        Assert.Contains("panels: SettingsManager.panel", play.Show());
        play.Do("key Escape");
        Assert.DoesNotContain("panels:", play.Show());
        play.Do("click ShopManager.OnOpen", "key Escape");
        Assert.DoesNotContain("panels:", play.Show());
        // Escape never quits while a panel is open.
        Assert.False(play.Player.Quit);
    }

    [Fact]
    public void Pooled_copies_are_reused_in_turn_and_timed_ones_switch_off()
    {
        using var play = new Play();
        play.StartRound();
        var pool = ObjectsPooler.instance;
        // The last argument is a lifetime in seconds: still on at 0.5 seconds and off by 1.1
        // seconds.
        var first = pool.InstantiateAndDeactivatePooledObject("ExplosionOuch", Vector3.zero, Quaternion.identity, 1);
        play.Do("wait 0.5");
        Assert.True(first.activeSelf);
        play.Do("wait 0.6");
        Assert.False(first.activeSelf);
        var copies = Enumerable.Range(0, 8).Select(i => pool.InstantiatePooledObject("ExplosionOuch", new Vector3(i, 1, 0), Quaternion.identity)).ToList();
        // Eight requests give eight different copies.
        Assert.Equal(8, copies.Distinct().Count());
        // The eighth request comes back to the first copy and moves it to (7, 1, 0), so copies are
        // handed out in turn.
        Assert.Same(first, copies[7]);
        Assert.Equal(new Vector3(7, 1, 0), first.transform.position);
        // The ninth request wraps around to the first of the eight.
        Assert.Same(copies[0], pool.InstantiatePooledObject("ExplosionOuch", Vector3.zero, Quaternion.identity));
    }
}
