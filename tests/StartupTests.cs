/*
 * Tests the start menu. Each test seeds PlayerPrefs, creates the Startup menu and runs one frame.
 * It then clicks drawn controls and checks the saved keys, the scene loads recorded by Host and
 * whether the app quit. Timer choices map to targets (60→55, 90→60, 120→70, 150→80, none→50). New
 * game and Continue both load the Main scene, but with different saved state.
 */
using UnityEngine;
using Xunit;

public class StartupTests : World
{
    Startup startup;

    /// <summary>
    /// Startup keeps its list selection in static fields, so each test resets them; the base
    /// constructor supplies the fresh MainMenu world and settings file.
    /// </summary>
    public StartupTests()
    {
        Startup.listEntrySelected = 0;
        Startup.defaultEntryNumber = 1;
    }

    /// <summary>
    /// Tests seed PlayerPrefs before calling this; the frame fills Drawn with the menu's controls.
    /// </summary>
    void Open()
    {
        startup = Menus.Startup();
        Host.Step();
    }

    [Theory]
    [InlineData("Select Timer", 50, 50)]
    [InlineData("60", 60, 55)]
    [InlineData("90", 90, 60)]
    [InlineData("120", 120, 70)]
    [InlineData("150", 150, 80)]
    public void Timer_list_stores_the_picked_timer_and_its_target(string entry, int timer, int target)
    {
        Open();
        // The list box is absent until the Select Timer label is clicked, and it is checked one
        // frame after that click.
        Assert.Null(Drawn("Box", "box"));
        ClickOn(Drawn("Label", "Select Timer"));
        Host.Step();
        Assert.NotNull(Drawn("Box", "box"));

        ClickOn(Drawn("Button", entry));
        // Each entry stores the timer and its target, e.g. 120 gives Target 70, and the label then
        // shows the target.
        Assert.Equal(timer, PlayerPrefs.GetInt("Timer"));
        Assert.Equal(target, PlayerPrefs.GetInt("Target"));
        Assert.NotNull(Drawn("Label", "Target : " + target));
    }

    [Fact]
    public void New_game_stores_a_fresh_start_and_loads_the_game_scene()
    {
        PlayerPrefs.SetInt("Timer", 90);
        PlayerPrefs.SetInt("Score", 40);
        Open();
        // Without a saved LevelEndScore, no Continue button is drawn.
        Assert.Null(Drawn("Button", "continue"));
        ClickOn(Drawn("Button", "new game"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelEndScore"));
        // The saved Timer 90 gives Target 60 and becomes TimeLimit, while the saved Score 40 is
        // reset to 0.
        Assert.Equal(60, PlayerPrefs.GetInt("Target"));
        Assert.Equal(90, PlayerPrefs.GetInt("TimeLimit"));
        Assert.Equal(new[] { "Main" }, Host.loads);
    }

    [Fact]
    public void New_game_sits_below_continue_after_a_saved_score_and_clears_the_bonuses()
    {
        PlayerPrefs.SetInt("LevelEndScore", 300);
        PlayerPrefs.SetInt("Timer", 150);
        foreach (var flag in new[] { "isShield", "isBomb", "isBonus" }) PlayerPrefs.SetInt(flag, 1);
        Open();
        GUIRecord newGame = Drawn("Button", "new game"), resume = Drawn("Button", "continue");
        // With a saved LevelEndScore, Continue is drawn and New game sits below it; clicking 5 px
        // under New game's top keeps the point inside its rect.
        Assert.True(newGame.rect.y > resume.rect.yMax);
        Host.Click(newGame.rect.center.x, newGame.rect.y + 5);
        Host.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("LevelEndScore"));
        // All three bonus flags end at 0, and Timer 150 gives Target 80.
        Assert.Equal(0, PlayerPrefs.GetInt("isShield") + PlayerPrefs.GetInt("isBomb") + PlayerPrefs.GetInt("isBonus"));
        Assert.Equal(80, PlayerPrefs.GetInt("Target"));
        Assert.Equal(new[] { "Main" }, Host.loads);
    }

    [Fact]
    public void Continue_sets_the_level_bonuses_and_resumes_with_the_saved_score()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("LevelEndScore", 300);
        PlayerPrefs.SetInt("Target", 70);
        Open();
        GUIRecord resume = Drawn("Button", "continue");
        Host.Click(resume.rect.center.x, resume.rect.yMax - 5);
        Host.Step();
        // At Level 3 all three bonus flags are set, Score takes the saved LevelEndScore 300 and
        // the saved Target 70 is kept.
        Assert.Equal(1, PlayerPrefs.GetInt("isShield"));
        Assert.Equal(1, PlayerPrefs.GetInt("isBomb"));
        Assert.Equal(1, PlayerPrefs.GetInt("isBonus"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.Equal(70, PlayerPrefs.GetInt("Target"));
        Assert.Equal(new[] { "Main" }, Host.loads);
    }

    [Fact]
    public void Continue_below_the_bonus_levels_sets_no_bonus()
    {
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("LevelEndScore", 300);
        Open();
        GUIRecord resume = Drawn("Button", "continue");
        Host.Click(resume.rect.center.x, resume.rect.yMax - 5);
        Host.Step();
        // At Level 1 none of the bonus keys is written at all, not even as 0.
        Assert.False(PlayerPrefs.HasKey("isShield") || PlayerPrefs.HasKey("isBomb") || PlayerPrefs.HasKey("isBonus"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void Quit_keeps_only_the_four_progress_values()
    {
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("LevelEndScore", 120);
        PlayerPrefs.SetInt("HighScore", 900);
        PlayerPrefs.SetInt("Target", 55);
        PlayerPrefs.SetInt("Timer", 60);
        // Saved before the menu opens so all five keys are in the settings file; after the quit
        // only Timer must be gone.
        PlayerPrefs.Save();
        Open();
        ClickOn(Drawn("Button", "quit"));
        Assert.True(Host.quit);
        // The keys are read back after Host.Reset, so the checks cover the state after the world
        // is reset, not only the running menu.
        Host.Reset();
        Assert.False(PlayerPrefs.HasKey("Timer"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(120, PlayerPrefs.GetInt("LevelEndScore"));
        Assert.Equal(900, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(55, PlayerPrefs.GetInt("Target"));
    }

    [Fact]
    public void Holding_escape_quits_the_same_way()
    {
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("Timer", 60);
        PlayerPrefs.Save();
        Open();
        // A held Escape is expected to quit like the button: Level is kept and Timer dropped.
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.quit);
        Host.Reset();
        Assert.False(PlayerPrefs.HasKey("Timer"));
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
    }
}
