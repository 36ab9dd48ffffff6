/*
 * Checks that state written through Save comes back from Load, using the temporary prefs file Play
 * creates.
 */
using Xunit;

public class SaveTests
{
    [Fact]
    public void J19_save_state_comes_back_from_load()
    {
        using var play = new Play();
        var save = SaveManager.Instance;
        save.state.coins = 1234;
        save.state.playerLevel = 7;
        save.state.tankUnlocked[3] = true;
        save.state.removeAds = true;
        save.Save();
        // A blank state ensures the asserts see loaded values, not leftovers.
        save.state = new SaveState();
        save.Load();
        Assert.Equal(1234, save.state.coins);
        Assert.Equal(7, save.state.playerLevel);
        Assert.True(save.state.tankUnlocked[3]);
        Assert.True(save.state.removeAds);
    }
}
