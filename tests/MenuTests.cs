/*
 * Checks the menu and the screens around it: what start shows and which saved settings it applies,
 * the system language, pregame tips and objectives, free play past the last level, settings and
 * their links, progress kept across restarts, and how bad commands are reported. Every test drives
 * a fresh Play through text commands and reads either Show's screen text or saved State; Restart
 * reloads from the save, so anything meant to survive must be saved first.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void J01_start_shows_the_menu()
    {
        using var play = new Play();
        var menu = play.Show();
        Assert.StartsWith("screen: menu", menu);
        Assert.Contains("StaticText(level): LEVEL", menu);
        Assert.Contains("SetPlayerValues.playerLevelText: 1", menu);
        Assert.Contains("SetPlayerValues.coinsText: 0", menu);
        Assert.Contains("SetPlayerValues.topuiHighScoreText: HIGH SCORE :  0", menu);
        Assert.Contains("MenuManager.OnClickMenuPlay", menu);
        Assert.Contains("Purchaser.BuyNonConsumable", menu);
        // A new player has tank 0 selected, so the menu uses background sprite 0.
        Assert.Equal("bg[0]", Background.instance.bgImage.sprite.name);
    }

    [Fact]
    public void Start_applies_the_saved_tank_sound_and_purchases()
    {
        using var play = new Play();
        play.State.tankSelected = 2;
        play.State.soundOn = false;
        play.State.removeAds = true;
        // The changes are written to the save first so that Restart loads them.
        SaveManager.Instance.Save();
        play.Restart();
        var menu = play.Show();
        // Selecting tank 2 switches the background to sprite 2.
        Assert.Equal("bg[2]", Background.instance.bgImage.sprite.name);
        // With ads already removed, the buy button is left off the menu.
        Assert.DoesNotContain("Purchaser.BuyNonConsumable", menu);
        var settings = Play.Find<SettingsManager>();
        Assert.False(settings.audioListener.enabled);
        settings.audioMixer.GetFloat("MasterVolume", out float volume);
        // With sound off the master volume is set to -80 dB, the bottom of a Unity audio mixer's
        // range.
        Assert.Equal(-80, volume);
    }

    [Theory]
    [InlineData("ru-RU", "УРОВЕНЬ", "ЗАДАНИЯ")]
    [InlineData("ko-KR", "레벨", "목표")]
    [InlineData("zh-CN", "等级", "目标")]
    public void J02_language_follows_the_system(string culture, string level, string objectives)
    {
        // The system culture is process-wide, so it is saved here and put back in the finally
        // block to keep other tests in their own language.
        var before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            using var play = new Play();
            Assert.Contains("StaticText(level): " + level, play.Show());
            var pregame = play.Do("click MenuManager.OnClickMenuPlay", "show");
            Assert.Contains("MenuObjectives.objectiveText: " + objectives, pregame);
            // The tip list must be translated: its first entry is not the English line.
            Assert.NotEqual("Shoot the Parafoxers before they land on the ground", Tips.instance.tipStrings[0]);
            // The tip on screen must be one of the translated tips.
            Assert.Contains(Tips.instance.tipText.text, Tips.instance.tipStrings);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public void J03_pregame_shows_a_tip_and_the_level_objectives()
    {
        using var play = new Play();
        var pregame = play.Do("click MenuManager.OnClickMenuPlay", "show");
        Assert.StartsWith("screen: pregame", pregame);
        Assert.Contains("Tips.tipText: ", pregame);
        // Level 1 asks for two kills and 15 seconds of survival.
        Assert.Contains("MenuObjectives.objectivesText[0]: KILL 2 PARAFOXERS", pregame);
        Assert.Contains("MenuObjectives.objectivesText[1]: SURVIVE FOR 15 SECONDS", pregame);
        Assert.Contains("ShopManager.OnClickSpikesCount", pregame);
        Assert.StartsWith("screen: menu", play.Do("click PreGameManager.OnClickBack", "show"));
    }

    [Theory]
    [InlineData(30)]
    [InlineData(31)]
    public void Past_the_last_level_is_free_play(int levelsUp)
    {
        using var play = new Play();
        // 30 or 31 levels up gives levels 31 and 32, and both must show FREE PLAY.
        play.Levels(levelsUp);
        var pregame = play.Do("click MenuManager.OnClickMenuPlay", "show");
        Assert.Contains("MenuObjectives.objectiveText: FREE PLAY", pregame);
        // Free play has no objective list, only the single FREE PLAY line.
        Assert.DoesNotContain("MenuObjectives.objectivesText", pregame);
        Assert.Contains("SetPlayerValues.playerLevelText: FREE PLAY", pregame);
        var round = play.Do("click PreGameManager.OnClickPreGamePlay", "show");
        // The round has no in-game objectives either.
        Assert.DoesNotContain("ingameObjectivesText", round);
        Assert.Contains("InGameObjectives.pauseObjectiveText: FREE PLAY", play.Do("click PauseManager.OnClickPause", "show"));
    }

    [Fact]
    public void J15_settings_sound_tutorial_and_links()
    {
        using var play = new Play();
        play.Do("click SettingsManager.OnOpen", "click SettingsManager.OnClickSound", "show");
        // One click of the sound button turns sound off and disables the audio listener.
        Assert.False(play.State.soundOn);
        Assert.False(Play.Find<AudioListener>().enabled);
        // With sound off, a button click plays no sound at all.
        Assert.DoesNotContain("sounds:", play.Do("click SettingsManager.OnClickRateUs", "show"));
        play.Restart();
        // The sound setting is read back from the save after the restart.
        Assert.False(play.State.soundOn);
        var on = play.Do("click SettingsManager.OnOpen", "click SettingsManager.OnClickSound", "show");
        Assert.True(play.State.soundOn);
        Assert.Contains("sounds: buttonClickSound", on);
        // Contact goes out as a mailto link.
        Assert.Contains("OpenURL: mailto:", play.Do("click SettingsManager.OnClickContactUs"));
        var tutorial = play.Do("click SettingsManager.OnClickTutorial", "show");
        // The tutorial opens as a second panel on top of settings.
        Assert.Contains("panels: TutorialManager.panel", tutorial);
        Assert.Contains("TutorialManager.OnClosePanel", tutorial);
        // Closing the tutorial returns to settings and leaves that panel open.
        Assert.Contains("panels: SettingsManager.panel", play.Do("click TutorialManager.OnClosePanel", "show"));
        Assert.DoesNotContain("panels:", play.Do("click SettingsManager.OnClose", "show"));
    }

    [Fact]
    public void J19_progress_survives_a_restart_and_keys_change_it()
    {
        using var play = new Play();
        play.Do("key I", "key I", "key C");
        play.State.careerHighscore = 321;
        play.State.removeAds = true;
        play.Do("click SettingsManager.OnOpen", "click SettingsManager.OnClickSound");
        play.Restart();
        var menu = play.Show();
        // Level, coins, high score, the sound setting and ad removal all come back from the save
        // after the restart.
        Assert.Contains("SetPlayerValues.playerLevelText: 3", menu);
        Assert.Contains("SetPlayerValues.coinsText: 1000", menu);
        Assert.Contains("HIGH SCORE :  321", menu);
        Assert.False(play.State.soundOn);
        Assert.True(play.State.removeAds);
        // Key D resets progress: after a restart coins are 0 and the level is 1.
        play.Do("key D");
        play.Restart();
        Assert.Contains("SetPlayerValues.coinsText: 0", play.Show());
        Assert.Equal(1, play.State.playerLevel);
    }

    [Fact]
    public void Commands_that_miss_print_one_error_and_change_nothing()
    {
        using var play = new Play();
        // An unknown button name gives exactly one line; carriage returns are stripped so the
        // comparison holds under either line ending.
        Assert.Equal("error: no button named 'MenuManager.OnClickPlay'\n", play.Do("click MenuManager.OnClickPlay").Replace("\r", ""));
        // A real button that is not shown is refused with its own message.
        Assert.StartsWith("error: button 'PreGameManager.OnClickBack' is not on screen", play.Do("click PreGameManager.OnClickBack"));
        // On the menu there is no round, so a tap is refused.
        Assert.StartsWith("error:", play.Do("tap"));
        Assert.StartsWith("error:", play.Do("key Nope"));
        Assert.StartsWith("error:", play.Do("wait soon"));
        Assert.StartsWith("error:", play.Do("jump"));
        // After every refused command the menu is still up and the level is unchanged.
        Assert.StartsWith("screen: menu", play.Show());
        Assert.Equal(1, play.State.playerLevel);
    }
}
