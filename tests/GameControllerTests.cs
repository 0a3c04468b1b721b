/*
 * Checks the GameController HUD through the host's record of drawn GUI calls: labels, health bar,
 * crosshair, and the pause, sniper, restart and menu controls. It also checks what each control
 * saves to PlayerPrefs and which scene it loads. Each test starts in scene1 with a saved score of
 * 1200, the crosshair hidden and one frame drawn. Pause and Sniper look up their buttons by GUI
 * style on every read, so they return null once a button stops being drawn.
 */
using UnityEngine;
using Xunit;

public class GameControllerTests : World
{
    readonly GameController hud;
    GUIRecord Pause => Drawn("Button", "custom 0");
    GUIRecord Sniper => Drawn("Button", "custom 4");

    public GameControllerTests() : base("scene1")
    {
        GameController.showcrossAir = false;
        MainMenu.level_window = false;
        PlayerPrefs.SetInt("score", 1200);
        hud = Levels.Hud();
        Host.Step();
    }

    [Fact]
    public void Hud_draws_ribbon_scores_health_bar_and_buttons()
    {
        Assert.NotNull(Drawn("Texture", "ribbon"));
        Assert.NotNull(Drawn("Label", "1200"));
        Assert.Equal("custom 9", Drawn("Label", "0").style.name);
        Assert.NotNull(Drawn("Texture", "health-bar_bg1"));
        // The fill width scales with health. It is 195 at 1000, while 500 gives 97.5, which the
        // int cast reads as 97.
        Assert.Equal(195, (int)Drawn("Texture", "health-bar_new_fill").rect.width);
        Assert.NotNull(Pause);
        Assert.NotNull(Drawn("Button", "custom 12"));
        Assert.Null(Drawn("Texture", "icon_aim_new"));

        GameController.showcrossAir = true;
        GameController.MAX_HEALTH = 500;
        Host.Step();
        Assert.NotNull(Drawn("Texture", "icon_aim_new"));
        Assert.Equal(97, (int)Drawn("Texture", "health-bar_new_fill").rect.width);
    }

    [Theory]
    [InlineData("scene2", 100)]
    [InlineData("scene3", 20)]
    [InlineData("scene4", 3)]
    public void Best_score_comes_from_the_levels_before_this_one(string scene, int best)
    {
        // Each scene reads its best score from the key built from the levels before it: scene2
        // reads bestScore1, scene3 bestScore1+2, and scene4 bestScore1+2+3.
        Host.Reset(scene);
        PlayerPrefs.SetInt("bestScore1", 100);
        PlayerPrefs.SetInt("bestScore1+2", 20);
        PlayerPrefs.SetInt("bestScore1+2+3", 3);
        Levels.Hud();
        Host.Step();
        Assert.Equal(best, GameController.bestScore);
        Assert.Equal("custom 9", Drawn("Label", best.ToString()).style.name);
    }

    [Fact]
    public void Pause_button_pauses_and_resume_restores()
    {
        // Pausing shows the panel at once. By the next frame, time scale and volume are 0 and the
        // fire and pause buttons are gone. Resume undoes all of it with a single click sound.
        ClickOn(Pause);
        Assert.True(hud.pausePanel.activeSelf);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(GameController.showfirebtn);
        Assert.Null(Pause);

        hud.resumeftn();
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.pausePanel.activeSelf);
        Assert.Equal(new[] { "click" }, Host.sounds);
        Assert.True(GameController.showfirebtn);
    }

    [Fact]
    public void Escape_pauses_and_escape_again_resumes()
    {
        // Escape toggles the pause: the first press pauses and the second resumes.
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.True(hud.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.pausePanel.activeSelf);
    }

    [Fact]
    public void Restart_and_menu_save_the_score_and_leave_the_level()
    {
        GameController reloaded = null;
        // Host.scenes maps a scene name to its setup, so reloading scene1 builds a fresh HUD whose
        // menuftn can then be called.
        Host.scenes["scene1"] = () => reloaded = Levels.Hud();
        GameController.score = 1500;
        // Restart saves the current score under score and loads scene1.
        hud.restartftn();
        Host.Step();
        Assert.Equal(new[] { "scene1" }, Host.loads);
        Assert.Equal(1500, PlayerPrefs.GetInt("score"));

        Host.Step();
        GameController.score = 1700;
        // The menu button saves the score, loads MainMenu and opens its level window.
        reloaded.menuftn();
        Host.Step();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(MainMenu.level_window);
        Assert.Equal(1700, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void Sniper_button_zooms_in_shows_the_scope_and_its_exit_restores_the_view()
    {
        Assert.Null(Sniper);
        // The sniper button is drawn only after showSniperButton is set. A click zooms below 60,
        // then below 8, shows the scope and hides the marine and scope meshes. A second click
        // restores them and leaves the field of view between 20 and 25.
        GameController.showSniperButton = true;
        Host.Step();
        ClickOn(Sniper);
        Host.Step();
        Assert.True(Camera.main.fieldOfView < 60);
        Host.Run(0.7f);
        Assert.NotNull(Drawn("Texture", "scope"));
        var model = GameObject.Find("Marine_character").GetComponent<SkinnedMeshRenderer>();
        Assert.False(model.enabled);
        Assert.False(GameObject.Find("AK74M_Scope_LOD0").GetComponent<SkinnedMeshRenderer>().enabled);
        Host.Run(1);
        Assert.True(Camera.main.fieldOfView < 8);

        ClickOn(Sniper);
        Host.Run(1);
        Assert.Null(Drawn("Texture", "scope"));
        Assert.True(model.enabled);
        Assert.InRange(Camera.main.fieldOfView, 20, 25);
    }

    [Fact]
    public void Sniper_button_is_absent_in_scene4()
    {
        // scene4 never draws the sniper button, even with the flag set.
        Host.Reset("scene4");
        Levels.Hud();
        Host.Step();
        GameController.showSniperButton = true;
        Host.Step();
        Assert.Null(Sniper);
    }

    [Fact]
    public void Death_zooms_out_plays_the_death_clip_then_shows_mission_failed()
    {
        // Zero health zooms out past 60 and plays Dead_HeadShot. The failure panel shows only
        // after about 1.8 s, with time stopped.
        GameController.MAX_HEALTH = 0;
        Host.Run(0.5f);
        Assert.True(Camera.main.fieldOfView > 60);
        Assert.True(GameObject.Find("player").animation.IsPlaying("Dead_HeadShot"));
        Assert.False(hud.missionfailPanel.activeSelf);
        Host.Run(1.3f);
        Assert.True(hud.missionfailPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetInt("bestScore", 400);
        GameController.score = 900;
        // Restarting after game over saves the score and resets the stored bestScore to 0.
        hud.gameover_restartftn();
        Host.Step();
        Assert.Equal(new[] { "scene1" }, Host.loads);
        Assert.Equal(900, PlayerPrefs.GetInt("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void Game_over_menu_saves_and_loads_the_main_menu()
    {
        GameController.score = 300;
        PlayerPrefs.SetInt("bestScore", 400);
        // The game-over menu saves the same way, loads MainMenu and opens its level window.
        hud.gameover_menuftn();
        Host.Step();
        Assert.Equal(new[] { "MainMenu" }, Host.loads);
        Assert.Equal(300, PlayerPrefs.GetInt("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("bestScore"));
        Assert.True(MainMenu.level_window);
    }
}
