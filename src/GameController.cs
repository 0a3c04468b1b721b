/*
 * Runs the in-level HUD and the game-state flow of a shooter. It draws the health bar, score,
 * pause, shop, crosshair and scope controls through immediate-mode OnGUI, eases the main camera's
 * field of view for the scope, and handles pause, shop, death and restart. Most state lives in
 * public static flags that other scripts read and write, so call order matters: Start resets them
 * on each scene load, Update reacts to Escape and the zoom flags, and OnGUI both draws and applies
 * the frozen state each time it runs. Pausing, opening the shop and dying all set Time.timeScale
 * to 0 and mute the AudioListener. The resume, restart and menu methods set timeScale back to 1,
 * and the score is carried between scenes through PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Static fields below are shared by every script and outlive scene loads, which is why Start
/// resets most of them.
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour
{
    Texture targetPointer;
    public GUISkin guiSkin;
    Texture texPause;
    Texture texResume;
    Texture texRestart;
    Texture texMenu;
    public Texture texBG;
    public Texture PauseText;
    public Texture levelFailedText;
    Texture pausetex;
    Texture gameOver;
    [System.NonSerialized]
    public static float MAX_HEALTH;
    /// <summary>
    /// Reference value for health-bar scaling: a bar drawn with MAX_HEALTH equal to this has length
    /// btnHealthWidth divided by 1.23.
    /// </summary>
    private int INITIAL_HEALTH = 1000;
    [System.NonSerialized]
    public static float currentHealth = 1000;
    public static bool isPause;
    public static bool gamepaused;
    public static bool hideBullets;
    Texture clockBG;
    Texture clockFG;
    public Texture levelClearTex;
    public Texture comingsoon;
    public Texture texSnipper;
    public Texture scoreTexture;
    public Texture bestscoreTexture;

    /// <summary>
    /// Health-bar geometry in pixels, computed in Start from screen height only.
    /// </summary>
    int btnHealthX;
    int btnHealthY;
    int btnHealthWidth;
    int btnHealthHeight;

    /// <summary>
    /// Per-controller guard that lets OnDeath raise the game-over ad flags and increment count
    /// once, even though OnGUI calls OnDeath on every pass after death.
    /// </summary>
    public bool isDeathAds;

    public GameObject joystick;
    public GameObject fireButton;
    public GameObject level;
    public GameObject showBarrelButton;
    public static bool isSnipper;
    public Texture snipper;
    public Texture fireButtonTex;
    public int timeReload;
    Texture crosshair;

    float temp;


    public AudioClip buttonclick;

    public Texture gameoverTex;
    public GameObject pausePanel;
    public GameObject missionfailPanel;


    public static bool showpauseAd;
    public static bool hidenative;
    public static bool hidepausead;
    public static bool showgameOverAd;
    public static bool levelclearAd;
    public static bool showcrossAir;

    public static bool isGameOver;

    public static bool isRestart;
    public static bool LevelClearMessage;

    public static bool explode;
    public static bool death;

    public static bool dontzoomsecondcam;
    Texture sniperBtn;
    public Texture aimSniper;
    public static bool sniperView;
    /// <summary>
    /// zoomfastin drives Update's lerp toward the scope view; zoomback, set when the scope is
    /// closed, drives the lerp back out.
    /// </summary>
    bool zoomfastin;
    bool zoomback;
    public static bool zoom;
    public GameObject explosion;
    public static bool offsniper;
    public static bool showSniperButton;
    public static bool notshowhealth;
    public static bool showMyscore;
    GameObject bloodEffect;
    public GameObject prefebBlood;
    SkinnedMeshRenderer marineRenderer;
    SkinnedMeshRenderer scopeRenderer;
    public MainMenu mainMenu;
    public Texture aim;
    public static bool showAdmobBanner;
    public static bool hideAdmobBanner;
    bool playDeathSound;
    public static bool onlyGameOver;
    public static int bestScore;
    public static int score;

    /// <summary>
    /// Each button has a small resting rect and a slightly larger, offset one; OnGUI uses the big
    /// one while the pointer is inside the small one, giving a hover grow effect.
    /// </summary>
    Rect smallpauseRect, bigpauseRect;
    Rect smallrestartRect, bigrestartRect;
    Rect smallresumeRect, bigresumeRect;
    Rect smallmenuRect, bigmenuRect;
    Rect smallgameovermenu, biggameovermenu;
    Rect smallgameoverrestart, biggameoverrestart;
    Rect pauserect,restartRect,resumeRect, menuRect, gameoverrestartRect, gameovermenuRect;

    public AudioClip playerdeathSound;

    public static bool showInAppScreen;
    public Texture InAppPurchase;

    Rect smallbackRect;
    Rect bigbackRect;

    bool Shop;
    public Texture ribbonbg;
    public static bool showfirebtn;
    Rect smallshoprect;
    Rect bigshoprect;
    Rect shoprect;
    /// <summary>
    /// Static count of game-over ad triggers; nothing here resets it, so it accumulates across
    /// restarts.
    /// </summary>
    public static int count;
    public static bool levelclear;

    public void Start()
    {

        showAdmobBanner = false;
        hideAdmobBanner = false;
        playDeathSound = false;
        showMyscore= false;
        showInAppScreen = false;
        Shop = false;
        levelclear = false;
        hidenative = false;
        showfirebtn = false;
        LevelClearMessage = false;

        // Button sizes use Screen.width for both sides so shapes keep their ratio on any aspect;
        // e.g. on a 1280-wide screen the shop button is 76.8 pixels square.
        smallshoprect = new Rect(Screen.width * 0.93f,Screen.height * 0, Screen.width * 0.06f, Screen.width * 0.06f);
        bigshoprect = new Rect(Screen.width * 0.925f, Screen.height * -0.005f, Screen.width * 0.07f, Screen.width * 0.07f);

        smallpauseRect = new Rect(0, Screen.height * 0, Screen.width * 0.06f, Screen.width * 0.06f);
        bigpauseRect = new Rect(-0.005f, Screen.height * -0.005f, Screen.width * 0.07f, Screen.width * 0.07f);

        // Width 0.2 × 1280 = 256 and height 256 / 3 ≈ 85.3 on a 1280-wide screen; the big variant
        // shifts 0.5% up-left so it grows around the same spot.
        smallrestartRect = new Rect(Screen.width * 0.1f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1 / 3);
        bigrestartRect = new Rect(Screen.width * 0.095f, Screen.height * 0.445f, Screen.width * 0.22f, Screen.width * 0.22f * 1 / 3);

        smallresumeRect = new Rect(Screen.width * 0.7f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1 / 3);
        bigresumeRect = new Rect(Screen.width * 0.695f, Screen.height * 0.445f, Screen.width * 0.22f, Screen.width * 0.22f * 1 / 3);

        smallmenuRect = new Rect(Screen.width * 0.4f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1 / 3);
        bigmenuRect = new Rect(Screen.width * 0.395f, Screen.height * 0.445f, Screen.width * 0.22f, Screen.width * 0.22f * 1 / 3);

        smallgameovermenu = new Rect(Screen.width * 0.6f, Screen.height * 0.47f, Screen.width * 0.2f, Screen.width * 0.2f * 1 / 3);
        biggameovermenu = new Rect(Screen.width * 0.595f, Screen.height * 0.465f, Screen.width * 0.22f, Screen.width * 0.22f * 1 / 3);

        smallgameoverrestart = new Rect(Screen.width * 0.2f, Screen.height * 0.47f, Screen.width * 0.2f, Screen.width * 0.2f * 1 / 3);
        biggameoverrestart = new Rect(Screen.width * 0.195f, Screen.height * 0.465f, Screen.width * 0.22f, Screen.width * 0.22f * 1 / 3);

        smallbackRect = new Rect(Screen.width * 0.02f, Screen.height * 0.84f, Screen.width * 0.13f, Screen.width * 0.13f * 1 / 3);
        bigbackRect = new Rect(Screen.width * 0.015f, Screen.height * 0.835f, Screen.width * 0.15f, Screen.width * 0.15f * 1 / 3);



        // Found by exact object name; the scope view later disables both renderers so the player
        // model and scope mesh do not cover the overlay.
        marineRenderer = (SkinnedMeshRenderer)GameObject.Find("Marine_character").GetComponent(typeof(SkinnedMeshRenderer));

        scopeRenderer = (SkinnedMeshRenderer)GameObject.Find("AK74M_Scope_LOD0").GetComponent(typeof(SkinnedMeshRenderer));

        // Nothing in this class clears this flag until a resume method runs.
        gamepaused = true;

        sniperView = false;
        hideBullets = false;

        isSnipper = false;
        isPause = false;
        zoomfastin = false;

        zoom = false;
        death = false;
        onlyGameOver = false;
        hidepausead = false;

        // Best score is loaded per scene from PlayerPrefs keys. scene1 forces 0, and any other
        // scene keeps whatever value the static field already held.
        if (Application.loadedLevelName == "scene2")
            bestScore =  PlayerPrefs.GetInt("bestScore1");
        if (Application.loadedLevelName == "scene3")
            bestScore = PlayerPrefs.GetInt("bestScore1+2");
        if (Application.loadedLevelName == "scene4")
            bestScore = PlayerPrefs.GetInt("bestScore1+2+3");
        else if (Application.loadedLevelName == "scene1")
            bestScore = 0;

        
        // Score carries over between levels because all four exit methods save it under this key
        // before loading a scene.
        score = PlayerPrefs.GetInt("score");
        
        // Score label fonts scale with width: 1280 × 0.02 = 25.6, truncated to 25.
        guiSkin.customStyles[8].fontSize = (int)(Screen.width * 0.020f);
        guiSkin.customStyles[9].fontSize = (int)(Screen.width * 0.020f);
        showpauseAd = false;
        showgameOverAd = false;
        levelclearAd = false;
        isDeathAds = false;

        notshowhealth = false;
        showSniperButton = false;
        // At 720 pixels tall this gives a 240 × 30 bar at (72, 14).
        btnHealthWidth = (int)(Screen.height * 0.3345f);
        btnHealthHeight = (int)(Screen.height * 0.043f);
        btnHealthX = (int)(Screen.height * 0.1f);
        btnHealthY = (int)(Screen.height * 0.02f);
        // Time.timeScale is global and persists across scene loads, so it is restored here in case
        // the previous scene was left frozen.
        Time.timeScale = 1;
        loadResources();
        MAX_HEALTH = INITIAL_HEALTH;
        isPause = false;
        isGameOver = false;
        currentHealth = 102;

        // Any stored value other than "False", including a missing key, is rewritten as "True",
        // which PlayButtonSound later checks for.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {

            AudioListener.volume = 0;
        }
        else
        {

            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1;
        }

    }

    public void Update()
    {


        // Escape closes the shop first, otherwise pauses a running game, otherwise resumes a
        // paused one; after game over or level clear with no pause it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showInAppScreen)
            {
                showInAppScreen = false;
                // resumefunx restores play state and timeScale but leaves pausePanel and
                // hidepausead untouched.
                resumefunx();

            }
            else if (!isPause && !onlyGameOver && !levelclear)
            {

                // Setting isPause is enough: the next OnGUI pass sees it, freezes time and shows
                // pausePanel through DrawPauseDialog.
                isPause = !isPause;
                showpauseAd = true;
            }
            else if (isPause)
            {
                resumeftn();
            }


        }



        // Mathf.Lerp with deltaTime × 4 eases the field of view toward 6 (scope in), then toward
        // 25 once zoomback is set. The speed depends on frame rate, and zoom being true (set on
        // death) blocks both.
        if (zoomfastin && !zoom)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 6, Time.deltaTime * 4);
        }

        else if (!zoomfastin && zoomback && !zoom)
        {

            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 25, Time.deltaTime * 4);

        }


    }

    /// <summary>
    /// Loads by asset name from a Resources folder; Start calls this before the first OnGUI pass
    /// draws the crosshair or health bar.
    /// </summary>
    public void loadResources()
    {
        crosshair = (Texture)Resources.Load("icon_aim_new", typeof(Texture));
        clockBG = (Texture)Resources.Load("health-bar_bg1", typeof(Texture));
        clockFG = (Texture)Resources.Load("health-bar_new_fill", typeof(Texture));
    }

    public void OnGUI()
    {

        // Hover sizes are recomputed on every GUI event from the pointer position in GUI
        // coordinates, whose origin is top-left.
        pauserect = smallpauseRect;
        if (smallpauseRect.Contains(Event.current.mousePosition))
            pauserect = bigpauseRect;

        shoprect = smallshoprect;
        if (smallshoprect.Contains(Event.current.mousePosition))
            shoprect = bigshoprect;

        restartRect = smallrestartRect;
        if (smallrestartRect.Contains(Event.current.mousePosition))
            restartRect = bigrestartRect;

        resumeRect = smallresumeRect;
        if (smallresumeRect.Contains(Event.current.mousePosition))
            resumeRect = bigresumeRect;

        menuRect = smallmenuRect;
        if (smallmenuRect.Contains(Event.current.mousePosition))
            menuRect = bigmenuRect;

        gameovermenuRect = smallgameovermenu;
        if (smallgameovermenu.Contains(Event.current.mousePosition))
            gameovermenuRect = biggameovermenu;

        gameoverrestartRect = smallgameoverrestart;
        if (smallgameoverrestart.Contains(Event.current.mousePosition))
            gameoverrestartRect = biggameoverrestart;

        Rect backrect = smallbackRect;
        if (smallbackRect.Contains(Event.current.mousePosition))
        {
            backrect = bigbackRect;
        }



        // Gameplay HUD, drawn only while running and alive.
        if (!isPause && currentHealth > 0)
        {
            if (!showInAppScreen)
            {
                if (sniperView == true)
                {
                    marineRenderer.enabled = false;
                    scopeRenderer.enabled = false;
                    // The overlay is a width-sized square centred vertically; on 1280×720 its top
                    // is at (720 − 1280) / 2 = −280, so it extends past the top and bottom edges.
                    GUI.DrawTexture(new Rect(0, (Screen.height - Screen.width * 1 / 1) / 2, Screen.width, Screen.width * 1 / 1), aimSniper);
                    // Shares the scope button's rect and style; pressing it leaves scope view,
                    // restores the renderers through zoomfastinfalse and sets zoomback so Update
                    // eases the view back toward 25.
                    if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, guiSkin.customStyles[4]))
                    {
                        sniperView = false;
                        Invoke("zoomfastinfalse", 0);
                        zoomback = true;

                    }
                }

                // Opening the scope is staged: zoomfastin starts the field-of-view lerp at once,
                // and sniperViewTrue turns on the overlay 0.7 seconds of scaled time later. scene4
                // gets no scope button.
                if (currentHealth > 0 && showSniperButton == true && Application.loadedLevelName != "scene4")
                {
                    if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, guiSkin.customStyles[4]))
                    {
                        zoomfastin = true;

                        Invoke("sniperViewTrue", 0.7f);
                        dontzoomsecondcam = true;
                    }
                }
            }

            if (!notshowhealth)
            {
                // The ribbon keeps a 1280:71 ratio, e.g. 71 pixels tall on a 1280-wide screen.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width * 71 / 1280), ribbonbg);

                GUI.DrawTexture(new Rect(Screen.width * 0.448f, Screen.height * 0.010f, Screen.width * 0.100f, Screen.width * 0.13f * 48 / 166), scoreTexture);
                GUI.Label(new Rect(Screen.width * 0.489f, Screen.height * 0.02f, Screen.width * 0.14f, Screen.height * 0.21f),string.Empty + score,guiSkin.customStyles[8]);

                GUI.DrawTexture(new Rect(Screen.width * 0.558f, Screen.height * 0.010f, Screen.width * 0.100f, Screen.width * 0.13f * 48 / 166), bestscoreTexture);
                GUI.Label(new Rect(Screen.width * 0.599f, Screen.height * 0.02f, Screen.width * 0.14f, Screen.height * 0.21f), string.Empty + bestScore, guiSkin.customStyles[9]);

                // Opening the shop freezes time and mutes audio as pausing does, but shows no
                // pause panel; Escape closes it through resumefunx.
                if (!showInAppScreen && !LevelClearMessage && GUI.Button(shoprect, string.Empty, guiSkin.customStyles[12]))
                {
                    showBarrelButton.SetActive(true);
                    showInAppScreen = true;
                    showfirebtn = false;
                    gamepaused = true;
                    Time.timeScale = 0;
                    AudioListener.volume = 0;
                }

                float temphealth;
                // Bar length follows MAX_HEALTH rather than currentHealth. At 720 tall, 1000 /
                // 1000 × 240 / 1.23 ≈ 195 pixels; with MAX_HEALTH at 500, currentHealth is
                // overwritten with 500 and the bar is about 98 pixels.
                if (MAX_HEALTH == INITIAL_HEALTH)
                {

                    temphealth = MAX_HEALTH / INITIAL_HEALTH * btnHealthWidth / 1.23f;
                }

                else
                {
                    currentHealth = MAX_HEALTH;
                    temphealth = currentHealth / INITIAL_HEALTH * btnHealthWidth / 1.23f;
                }

                //HEALTH BAR
                GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);
                // The fill starts at x = 0.15 × height and y = 2.7 × btnHealthY, with height
                // btnHealthHeight × (1 − 1.6); at 720 tall that is (108, 37.8) and −18.
                if (MAX_HEALTH > 0)
                    GUI.DrawTexture(new Rect(Screen.height * 0.15f, btnHealthY + btnHealthY * 1.7f, temphealth, btnHealthHeight - btnHealthHeight * 1.6f), clockFG);

            }

            // The pause button only sets flags; the isPause block below runs in this same call and
            // applies the freeze.
            if (!showInAppScreen && !LevelClearMessage && GUI.Button(pauserect, string.Empty,guiSkin.customStyles[0]))
            {
                isPause = true;
                showpauseAd = true;
                pausePanel.SetActive(true);

            }

            // Hidden during the zoom-in so it is not drawn over the scope transition.
            if (!showInAppScreen && showcrossAir && !zoomfastin)
                GUI.DrawTexture(new Rect(Screen.width * 0.47f, Screen.height * 0.46f, Screen.width * 0.05f, Screen.width * 0.05f), crosshair);

        }

        // Runs on every GUI event while paused and reapplies the frozen state each time; audio is
        // the legacy shortcut to this object's AudioSource.
        if (isPause && currentHealth > 0)
        {
            notshowhealth = true;
            Time.timeScale = 0;

            showfirebtn = false;
            gamepaused = true;
            hideBullets = true;
            showcrossAir = false;
            showSniperButton = false;
            AudioListener.volume = 0;
            audio.Stop();
            DrawPauseDialog();


        }


        // Repeats on every GUI pass once health is zero or below. Setting zoom blocks Update's
        // scope lerps, so this slower lerp toward a wide 100-degree view takes over.
        if (currentHealth <= 0)
        {
            zoom = true;
            onlyGameOver = true;
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 100, Time.deltaTime * 2);
            marineRenderer.enabled = true;
            // Layer 1 with StopAll lets the head-shot animation override whatever the object named
            // player was playing.
            GameObject.Find("player").animation["Dead_HeadShot"].layer = 1;
            GameObject.Find("player").animation.Play("Dead_HeadShot", PlayMode.StopAll);
            sniperView = false;

            AudioListener.volume = 0;

            // Each pass schedules another hit call. Once the first one fires, death is true and
            // every later pass calls OnDeath.
            Invoke("hit", 1.7f);

            if (death == true)
                OnDeath();

        }

    }



    /// <summary>
    /// Used when the shop closes: restores gameplay flags and timeScale. Volume comes back only if
    /// PlayButtonSound finds sound enabled.
    /// </summary>
    public void resumefunx()//TO STOP GAME IN PAUSE MENU AFTER PURCHASE GAME
    {
        isPause = false;
        notshowhealth = false;
        showcrossAir = true;
        showSniperButton = true;
        showfirebtn = true;
        gamepaused = false;
        hideBullets = false;
        Time.timeScale = 1;
        PlayButtonSound();
    }
    /// <summary>
    /// Resume from the pause menu or Escape: the same flag changes as resumefunx, plus it hides
    /// pausePanel and sets hidepausead for other scripts.
    /// </summary>
    public void resumeftn()//RESUME IN PAUSE MENU
    {
        isPause = false;
        notshowhealth = false;
        showcrossAir = true;
        showSniperButton = true;
        showfirebtn = true;
        gamepaused = false;
        hideBullets = false;
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        PlayButtonSound();
        hidepausead = true;
    }

    public void DrawPauseDialog()
    {
        pausePanel.SetActive(true);
    }



    /// <summary>
    /// In the resume paths this is the only place that restores AudioListener.volume, and only when
    /// the stored preference is "True".
    /// </summary>
    public void PlayButtonSound()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            AudioListener.volume = 1;
            audio.PlayOneShot(buttonclick, 1);
        }
    }



    /// <summary>
    /// Target of the 0.7-second Invoke from the scope button, so the overlay appears after the
    /// zoom-in has started.
    /// </summary>
    public void sniperViewTrue()
    {
        sniperView = true;
    }
    /// <summary>
    /// Undoes the renderer hiding done while sniperView was on, and clears zoomfastin so Update's
    /// zoomback lerp can take over.
    /// </summary>
    public void zoomfastinfalse()
    {
        marineRenderer.enabled = true;
        scopeRenderer.enabled = true;
        zoomfastin = false;
    }



    /// <summary>
    /// Shows the mission-failed panel and freezes time. OnGUI calls it repeatedly, but only the
    /// first call per controller raises showgameOverAd and showAdmobBanner and increments count.
    /// </summary>
    public void OnDeath()//call this to show game over screen.
    {
        if (!isDeathAds)
        {
            showgameOverAd = true;
            showAdmobBanner = true;
            count += 1;
            isDeathAds = true;
        }
        showcrossAir = false;
        showSniperButton = false;
        notshowhealth = true;
        showfirebtn = false;
        gamepaused = true;
        hideBullets = true;
        Time.timeScale = 0;
        missionfailPanel.SetActive(true);

    }

    /// <summary>
    /// Target of the 1.7-second Invoke in OnGUI's death block; once death is set, OnGUI starts
    /// calling OnDeath.
    /// </summary>
    public void hit()
    {
        death = true;
    }

    

    /// <summary>
    /// Restores timeScale before reloading because it persists across scenes. It saves score so
    /// Start reads it back after the reload, and writes 0 under the separate bestScore key.
    /// </summary>
    public void gameover_restartftn()
    {
        showAdmobBanner = false;
        hideAdmobBanner = true;
        PlayButtonSound();

        Time.timeScale = 1;
        isRestart = true;

        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("bestScore", 0);
        PlayerPrefs.Save();

        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// MainMenu.level_window is static, so the value set after LoadLevel persists into the menu
    /// scene.
    /// </summary>
    public void gameover_menuftn()
    {
        showAdmobBanner = false;
        hideAdmobBanner = true;
        Time.timeScale = 1;
        PlayButtonSound();
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("bestScore", 0);
        PlayerPrefs.Save();

        Application.LoadLevel("MainMenu");
        MainMenu.level_window = true;
    }

    /// <summary>
    /// Pause-menu exit: unlike the game-over paths it leaves the bestScore key untouched, restores
    /// full volume itself and also sets MainMenu.showlevelad.
    /// </summary>
    public void menuftn()
    {
        showAdmobBanner = false;
        hideAdmobBanner = true;
        Time.timeScale = 1;
        PlayButtonSound();
        Application.LoadLevel("MainMenu");
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.Save();
        AudioListener.volume = 1;
        MainMenu.level_window = true;
        MainMenu.showlevelad = true;
    }

    /// <summary>
    /// Pause-menu restart: the same reload as gameover_restartftn but without writing the bestScore
    /// key. isRestart stays set in the static field for the reloaded scene.
    /// </summary>
    public void restartftn()
    {
        Time.timeScale = 1;
        showAdmobBanner = false;
        hideAdmobBanner = true;
        PlayButtonSound();
        isRestart = true;

        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.Save();

        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Main()
    {
    }
}
