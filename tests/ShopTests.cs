/*
 * Tests the in-game shop of scene1 by driving its immediate-mode GUI. Each test sets
 * GameController.score and clicks the shop button, found by its style name. It then clicks shop
 * buttons by style and checks GameController statics, Time.timeScale, AudioListener.volume and the
 * saved PlayerPrefs. Controls are looked up in what the last frame drew, so every click runs a
 * frame before the next lookup. Prices follow from score differences, e.g. 7200 − 5000 = 2200
 * after buying health.
 */
using UnityEngine;
using Xunit;

public class ShopTests : World
{
    /// <summary>
    /// HUD controller instance, kept to read its panel and button objects; the score and shop flags
    /// are static on GameController.
    /// </summary>
    readonly GameController hud;

    public ShopTests() : base("scene1")
    {
        hud = Levels.Hud();
        // One frame runs so the HUD has drawn and Drawn can find the shop button in OpenShop.
        Host.Step();
    }

    void OpenShop(int score)
    {
        // The score is set before the click so the shop opens with that much cash to spend.
        GameController.score = score;
        ClickOn(Drawn("Button", "custom 12"));
    }

    [Fact]
    public void Shop_button_opens_the_shop_and_back_resumes_through_the_game_controller()
    {
        OpenShop(0);
        Assert.True(GameController.showInAppScreen);
        // Opening the shop is expected to pause time and mute audio; the back button below
        // restores the time scale and the fire button.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(hud.showBarrelButton.activeSelf);
        Assert.NotNull(Drawn("Texture", "shoptexture"));

        ClickOn(Drawn("Button", "shop 13"));
        Assert.False(GameController.showInAppScreen);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameController.showfirebtn);
        Assert.Null(Drawn("Texture", "shoptexture"));
    }

    [Fact]
    public void Escape_closes_the_shop_and_the_button_is_absent_during_a_level_clear_message()
    {
        OpenShop(0);
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.False(GameController.showInAppScreen);
        Assert.Equal(1, Time.timeScale);
        // Escape must close the shop without leaving the pause panel shown.
        Assert.False(hud.pausePanel.activeSelf);

        // With the level-clear message up, the shop button is expected not to be drawn at all on
        // the next frame.
        GameController.LevelClearMessage = true;
        Host.Step();
        Assert.Null(Drawn("Button", "custom 12"));
    }

    [Fact]
    public void Health_costs_5000_and_restores_full_health()
    {
        // Starts below full so the purchase visibly raises MAX_HEALTH to 1000.
        GameController.MAX_HEALTH = 300;
        OpenShop(7200);
        // shop 12 picks the health kit and shop 11 confirms; 7200 − 5000 leaves 2200, stored under
        // both score and remaining.
        ClickOn(Drawn("Button", "shop 12"));
        ClickOn(Drawn("Button", "shop 11"));
        Assert.Equal(1000, GameController.MAX_HEALTH);
        Assert.Equal(2200, GameController.score);
        Assert.Equal(2200, PlayerPrefs.GetInt("score"));
        Assert.Equal(2200, PlayerPrefs.GetInt("remaining"));
        Assert.Equal(1, PlayerPrefs.GetInt("myhealthCount"));
        Assert.NotNull(Drawn("Label", "Congrats You have purchased health kit"));
    }

    [Fact]
    public void Health_without_the_cash_says_how_much_is_missing_and_cancel_closes()
    {
        OpenShop(1800);
        ClickOn(Drawn("Button", "shop 12"));
        // 1800 against the 5000 price leaves 3200 missing; no confirm button is drawn, and shop 10
        // cancels without charging.
        Assert.NotNull(Drawn("Label", "You need 3200 more cash"));
        Assert.Null(Drawn("Button", "shop 11"));
        ClickOn(Drawn("Button", "shop 10"));
        Assert.Null(Drawn("Label", "You need 3200 more cash"));
        Assert.Equal(1800, GameController.score);
    }

    [Fact]
    public void Silencer_costs_6000_shows_its_tick_and_the_unsilenced_barrel_undoes_it()
    {
        OpenShop(6500);
        // shop 20 picks the silencer; 6500 − 6000 leaves 500, which is saved under score1+2.
        ClickOn(Drawn("Button", "shop 20"));
        ClickOn(Drawn("Button", "shop 11"));
        Assert.Equal("True", PlayerPrefs.GetString("barrelGained"));
        Assert.Equal(500, PlayerPrefs.GetInt("score1+2"));
        Assert.Equal(500, GameController.score);
        Assert.NotNull(Drawn("Texture", "silencer"));
        Assert.NotNull(Drawn("Texture", "tick"));

        // The unsilenced barrel clears barrelGained and offers the silencer button again.
        ClickOn(Drawn("Button", "shop 22"));
        Assert.Equal("False", PlayerPrefs.GetString("barrelGained"));
        Assert.NotNull(Drawn("Button", "shop 20"));
    }

    [Fact]
    public void Silencer_without_the_cash_says_how_much_is_missing()
    {
        OpenShop(2000);
        ClickOn(Drawn("Button", "shop 20"));
        // 6000 − 2000 = 4000 missing, and barrelGained must not become True.
        Assert.NotNull(Drawn("Label", "You need 4000 more cash"));
        Assert.NotEqual("True", PlayerPrefs.GetString("barrelGained"));
    }

    [Fact]
    public void Grenades_cost_3000_once_the_free_ones_are_used()
    {
        // FreeGrenadesGained True marks the free grenades as used; the last test shows that with
        // it False no grenades are sold.
        PlayerPrefs.SetString("FreeGrenadesGained", "True");
        OpenShop(3500);
        // shop 21 opens grenades and shop 15 buys the first pack: 3500 − 3000 = 500 and the saved
        // stock becomes 3.
        ClickOn(Drawn("Button", "shop 21"));
        ClickOn(Drawn("Button", "shop 15"));
        Assert.Equal(3, PlayerPrefs.GetInt("level1grenadeno"));
        Assert.Equal("True", PlayerPrefs.GetString("grenadePurchased"));
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.Equal(500, GameController.score);
    }

    [Fact]
    public void Further_packs_add_to_the_saved_stock_and_the_first_pack_needs_its_price_when_bought()
    {
        PlayerPrefs.SetString("FreeGrenadesGained", "True");
        // Saved stock of 3 with the second and third packs unbought; each purchase below adds one
        // grenade and costs 3000, so 8000 ends at 2000 with stock 5.
        PlayerPrefs.SetInt("level1grenadeno", 3);
        PlayerPrefs.SetString("level1grenade2", "False");
        PlayerPrefs.SetString("level1grenade3", "False");
        OpenShop(8000);
        ClickOn(Drawn("Button", "shop 21"));
        ClickOn(Drawn("Button", "shop 16"));
        Assert.Equal(4, PlayerPrefs.GetInt("level1grenadeno"));
        var third = Drawn("Button", "shop 17").rect;
        Host.Click(third.center.x, third.yMax - 5);
        Host.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("level1grenadeno"));
        Assert.Equal(2000, GameController.score);
        // After both packs the first-pack button shop 15 is no longer drawn.
        Assert.Null(Drawn("Button", "shop 15"));
        Assert.Equal(2000, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void Grenades_without_cash_or_while_free_ones_remain_say_why_not()
    {
        PlayerPrefs.SetString("FreeGrenadesGained", "True");
        OpenShop(1800);
        ClickOn(Drawn("Button", "shop 21"));
        // 3000 − 1800 = 1200 missing; shop 18 dismisses the message.
        Assert.NotNull(Drawn("Label", "You need 1200 more cash"));
        ClickOn(Drawn("Button", "shop 18"));

        // With free grenades not yet used, the shop points to the kit instead of selling a pack.
        PlayerPrefs.SetString("FreeGrenadesGained", "False");
        ClickOn(Drawn("Button", "shop 21"));
        Assert.NotNull(Drawn("Label", "Use grenades"));
        Assert.NotNull(Drawn("Label", "available in kit"));
        Assert.NotEqual("True", PlayerPrefs.GetString("grenadePurchased"));
    }
}
