/*
 * Checks the main menu by stepping frames and reading what was drawn. It clicks buttons found by
 * their style names, then checks PlayerPrefs, loaded scenes, played sounds and panel states. The
 * constructor clears the static level_window and builds a new menu with one frame already run, so
 * every test starts on the main screen.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : World
{
    readonly MainMenu menu;

    public MainMenuTests()
    {
        MainMenu.level_window = false;
        menu = Menus.MainMenu();
        Host.Step();
    }

    [Fact]
    public void Main_screen_draws_its_buttons_and_play_opens_the_level_panel()
    {
        Assert.NotNull(Drawn("Texture", "bg_wall"));
        Assert.NotNull(Drawn("Texture", "title"));
        foreach (var style in new[] { 14, 4, 6, 7 }) Assert.NotNull(Drawn("Button", "custom " + style));
        GUIRecord play = Drawn("Button", "custom 1");

        // Hovering over the play button must redraw it wider than before.
        Host.MoveMouse(play.rect.center.x, play.rect.center.y);
        Host.Step();
        Assert.True(Drawn("Button", "custom 1").rect.width > play.rect.width);

        // Clicking play opens the level panel, drops the menu's audio volume to 0, plays one click
        // and hides the main buttons.
        ClickOn(play);
        Assert.True(menu.levelPanel.activeSelf);
        Assert.True(MainMenu.level_window);
        Assert.Equal(0, menu.audio.volume);
        Assert.Equal(new[] { "click" }, Host.sounds);
        Assert.Null(Drawn("Button", "custom 1"));
    }

    [Fact]
    public void Click_sound_plays_only_while_sound_is_on()
    {
        // With SoundOn saved as False, the click is silent but still opens the panel.
        PlayerPrefs.SetString("SoundOn", "False");
        ClickOn(Drawn("Button", "custom 1"));
        Assert.Empty(Host.sounds);
        Assert.True(menu.levelPanel.activeSelf);
    }

    [Fact]
    public void Level_buttons_unlock_from_the_clear_flags_and_load_their_scenes()
    {
        Assert.True(menu.level2lockbtn.activeSelf);
        Assert.False(menu.level2btn.activeSelf);
        // While level 1 isn't cleared, level 2 stays locked and its button loads nothing.
        menu.level2ftn();
        Host.Step();
        Assert.Empty(Host.loads);

        // Level1Clear unlocks level 2 only. Level 3 stays locked because Level2Clear is False, so
        // its call below loads nothing and scene2 is the only load.
        PlayerPrefs.SetString("Level1Clear", "True");
        PlayerPrefs.SetString("Level2Clear", "False");
        Host.Step();
        Assert.True(menu.level2btn.activeSelf);
        Assert.False(menu.level2lockbtn.activeSelf);
        Assert.True(menu.level3lockbtn.activeSelf);
        menu.level3ftn();
        menu.level2ftn();
        Host.Step();
        Assert.Equal(new[] { "scene2" }, Host.loads);
        Assert.Equal("scene2", Application.loadedLevelName);
    }

    [Fact]
    public void Level_one_is_always_open_and_the_back_button_closes_the_panel()
    {
        ClickOn(Drawn("Button", "custom 1"));
        menu.backbtn_levelscreen();
        Host.Step();
        Assert.False(menu.levelPanel.activeSelf);
        Assert.Equal(1, menu.audio.volume);
        Assert.NotNull(Drawn("Button", "custom 1"));

        // Level3Clear alone is enough to show the level 4 button. Level 1 loads scene1 with no
        // clear flag at all.
        PlayerPrefs.SetString("Level3Clear", "True");
        Host.Step();
        Assert.True(menu.level4btn.activeSelf);
        menu.level1ftn();
        Host.Step();
        Assert.Equal(new[] { "scene1" }, Host.loads);
    }

    [Fact]
    public void Help_shows_its_screen_and_any_click_closes_it()
    {
        ClickOn(Drawn("Button", "custom 14"));
        Assert.True(menu.help_window);
        Assert.NotNull(Drawn("Texture", "helpScreen"));
        Assert.Null(Drawn("Button", "custom 1"));

        // A click far from any button still closes help.
        Host.Click(5, 700);
        Host.Step();
        Assert.False(menu.help_window);
        Assert.NotNull(Drawn("Button", "custom 1"));
    }

    [Fact]
    public void Sound_button_switches_and_saves_the_setting_which_survives_a_restart()
    {
        // Style custom 4 is the sound-on button. Clicking it saves False, sets the listener volume
        // to 0 and hides the listener object.
        ClickOn(Drawn("Button", "custom 4"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Host.Step();
        Assert.Equal(0, AudioListener.volume);
        Assert.False(menu.AudioListenerObj.activeSelf);

        // After a reset the saved False remains, so the new menu draws custom 5 instead, and
        // clicking that switches sound back on.
        Host.Reset();
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        var restarted = Menus.MainMenu();
        Host.Step();
        Assert.NotNull(Drawn("Button", "custom 5"));
        Assert.Null(Drawn("Button", "custom 4"));

        ClickOn(Drawn("Button", "custom 5"));
        Host.Step();
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(restarted.AudioListenerObj.activeSelf);
    }

    [Fact]
    public void More_games_opens_the_developer_page_and_share_raises_its_flag()
    {
        ClickOn(Drawn("Button", "custom 6"));
        Assert.Single(Host.urls);
        Assert.Contains("developer", Host.urls[0]);
        ClickOn(Drawn("Button", "custom 7"));
        Assert.True(MainMenu.shareAdbool);
    }

    [Fact]
    public void Escape_closes_the_level_panel_then_help_then_toggles_the_quit_prompt()
    {
        // Escape closes one layer per press: first the level panel, then help. After that it opens
        // the quit prompt, with no buttons drawn while it is open, and the next press closes it.
        MainMenu.level_window = true;
        menu.help_window = true;
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.False(MainMenu.level_window);
        Assert.False(menu.levelPanel.activeSelf);
        Assert.True(menu.help_window);

        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.False(menu.help_window);
        Assert.False(menu.quitPanel.activeSelf);

        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.True(menu.quitPanel.activeSelf);
        Assert.DoesNotContain(Host.drawn, r => r.kind == "Button");
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.False(menu.quitPanel.activeSelf);
    }

    [Fact]
    public void Quit_prompt_buttons_quit_or_close_it()
    {
        // Escape from the main screen opens the quit prompt. No closes it without quitting, and
        // yes quits.
        Host.Key(KeyCode.Escape);
        Host.Step();
        menu.noquit();
        Host.Step();
        Assert.False(menu.quitPanel.activeSelf);
        Assert.False(Host.quit);
        menu.yesquit();
        Assert.True(Host.quit);
    }
}
