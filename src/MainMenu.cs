/*
 * Runs the main menu. Start sizes the button rectangles from the screen and resets shared flags.
 * Update handles the Escape key, the saved sound setting and the level lock buttons every frame,
 * and OnGUI draws whichever screen the flags select. The flags level_window, help_window,
 * showtext, showtext2 and isQuit act as a small state machine: the home buttons draw only when
 * none of the first four is set, and isQuit hides everything behind quitPanel. TypeText and
 * TypeText2 reveal message or message2 one character at a time, counting into count, and OnGUI
 * compares count with the message length to choose between an immediate proceed button and a
 * blinking one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour
{

    Texture musicOnText;
    Texture musicOffText;
    Texture texShare;
    Texture texSoundOn;
    Texture texSoundOff;
    public Texture texTitle;
    public Texture DialogueQuit;
    public Texture TextQuit;
    public Texture quitTitle;
    public Texture BG;
    public GUISkin mySkin;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start sets it back to false, and while it
    /// is true OnGUI draws nothing but quitPanel.
    /// </summary>
    public static bool isQuit = false;
    bool istexTryMe = true;
    public bool isSetting;
    public bool isHelp;
    public AudioClip buttonClick;

    //-------- Level Panel ------// 

    public Texture generalOfficerScreen;
    public Texture levelTitle;
    public string message;
    public string message2;
    // The text to animate; of course it's set at runtime
    public string text;
    public AudioClip soundletter;

    /// <summary>
    /// Seconds waited between characters in TypeText and TypeText2; at 0.05 a 100-character message
    /// takes about 5 seconds to appear.
    /// </summary>
    public float letterPause = 0.05f;
    public bool showtext = false;
    public bool showtext2 = false;
    /// <summary>
    /// Static like isQuit; set by the play button and by leaving a message screen, and while it is
    /// true OnGUI keeps levelPanel active and the menu audio muted.
    /// </summary>
    public static bool level_window = false;
    public Texture levelBg;
    public Texture level2;
    public Texture level3;
    public Texture level4;
    public Texture level5;
    public Texture level6;
    public Texture helpScreen;
    public Texture bg_wall;
    public bool help_window = false;
    /// <summary>
    /// Characters typed so far; it must be reset to 0 whenever text is cleared, because OnGUI
    /// treats count equal to the message length as typing finished.
    /// </summary>
    public int count = 0;
    public Texture button;
    /// <summary>
    /// Counts OnGUI calls, not frames or seconds, once typing is done; it drives the blink cycle of
    /// the proceed button.
    /// </summary>
    int timer = 0;
    public bool blinkButton;

    //----- Ads -------// 

    public static bool shareAdbool = false;
    public static bool bannerAd = false;

    public GameObject cam;
    public GameObject AudioListenerObj;

    /// <summary>
    /// Each button has a small resting rectangle and a slightly larger one drawn while the pointer
    /// is over the small one, giving a hover zoom.
    /// </summary>
    Rect smallplayRect;
    Rect bigplayRect;
    Rect smallhelpRect;
    Rect bighelpRect;
    Rect smallmoregameRect;
    Rect bigmoregameRect;
    Rect smallshareRect;
    Rect bigshareRect;
    Rect smallsoundonRect;
    Rect bigsoundonRect;
    Rect smallsoundoffRect;
    Rect bigsoundoffRect;
    Rect smallbackRect;
    Rect bigbackRect;
    Rect smallproceedRect;
    Rect bigproceedRect;

    /// <summary>
    /// Static flag set while the help screen is open and cleared when it closes; Start also resets
    /// it.
    /// </summary>
    public static bool isPlay = false;

    public GameObject quitPanel;
    public GameObject level2lockbtn, level3lockbtn, level4lockbtn;
    public GameObject level2btn, level3btn, level4btn;
    public GameObject levelPanel;

    /// <summary>
    /// Static request flags that this class raises and lowers on menu actions but never reads
    /// itself, apart from the resets in Start.
    /// </summary>
    public static bool showlevelad;
    public static bool showquitad;
    public static bool hidequitad;

    public static bool hidebackad;
    public static bool hidemybanner;


    public virtual void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The message label's font scales with screen width: 1280 pixels wide gives 44.8,
        // truncated to 44.
        mySkin.customStyles[10].fontSize = (int)(Screen.width * 0.035f);

        hidebackad = false;
        hidemybanner = false;


        ///-------- Level Screen -----//
        smallplayRect = new Rect(Screen.width * 0.7f, Screen.height * 0.61f, Screen.width * 0.23f, Screen.width * 0.23f * 3 / 10);
        // The big rectangle starts 0.5% of each screen side further left and up and is wider, so
        // it grows around nearly the same spot; on a 1000-pixel-wide screen the play button goes
        // from 230x69 to 250x75.
        bigplayRect = new Rect(Screen.width * 0.695f, Screen.height * 0.605f, Screen.width * 0.25f, Screen.width * 0.25f * 3 / 10);

        smallhelpRect = new Rect(Screen.width * 0.015f, Screen.height * 0.13f, Screen.width * 0.07f, Screen.width * 0.07f);
        bighelpRect = new Rect(Screen.width * 0.01f, Screen.height * 0.125f, Screen.width * 0.08f, Screen.width * 0.08f);

        smallmoregameRect = new Rect(Screen.width * 0.015f, Screen.height * 0.29f, Screen.width * 0.07f, Screen.width * 0.07f);
        bigmoregameRect = new Rect(Screen.width * 0.01f, Screen.height * 0.285f, Screen.width * 0.08f, Screen.width * 0.08f);

        smallshareRect = new Rect(Screen.width * 0.015f, Screen.height * 0.45f, Screen.width * 0.07f, Screen.width * 0.07f);
        bigshareRect = new Rect(Screen.width * 0.01f, Screen.height * 0.445f, Screen.width * 0.08f, Screen.width * 0.08f);

        smallsoundonRect = new Rect(Screen.width * 0.015f, Screen.height * 0.61f, Screen.width * 0.07f, Screen.width * 0.07f);
        bigsoundonRect = new Rect(Screen.width * 0.01f, Screen.height * 0.605f, Screen.width * 0.08f, Screen.width * 0.08f);

        // Same place as the sound-on rectangles, since OnGUI draws only one of the two buttons
        // depending on the saved setting.
        smallsoundoffRect = new Rect(Screen.width * 0.015f, Screen.height * 0.61f, Screen.width * 0.07f, Screen.width * 0.07f);
        bigsoundoffRect = new Rect(Screen.width * 0.01f, Screen.height * 0.605f, Screen.width * 0.08f, Screen.width * 0.08f);

        smallbackRect = new Rect(Screen.width * 0.01f, Screen.height * 0.8f, Screen.width * 0.13f, Screen.width * 0.13f * 1 / 3);
        bigbackRect = new Rect(Screen.width * 0.005f, Screen.height * 0.795f, Screen.width * 0.15f, Screen.width * 0.15f * 1 / 3);

        smallproceedRect = new Rect(Screen.width * 0.75f, Screen.height * 0.84f, Screen.width * 0.13f, Screen.width * 0.13f * 1 / 3);
        bigproceedRect = new Rect(Screen.width * 0.745f, Screen.height * 0.835f, Screen.width * 0.15f, Screen.width * 0.15f * 1 / 3);

        // Static flags keep their values across scene loads, so they are cleared on each menu
        // start; timeScale is set to 1 because WaitForSeconds in the typing coroutines does not
        // advance while it is 0.
        shareAdbool = false;
        isPlay = false;
        count = 0;
        timer = 0;
        Time.timeScale = 1;
        bannerAd = false;
        isQuit = false;
        showtext = false;
        showtext2 = false;
        blinkButton = false;
        showlevelad = false;
        showquitad = false;
        hidequitad = false;

        // Any stored value other than "False" is written back as "True", so the equality checks
        // elsewhere compare against one of the two strings.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }



        // The line breaks lay the message out inside the narrow label that OnGUI draws.
        message = "Thankyou officer for\n volunteering yourself\n for such an important\n mission.\nI am proud of you.\n Good Luck!!!...";
        text = System.String.Empty;

        message2 = "Its a great achievement\n that you have found the\n map,it will be very\n helpful to defeat\n our enemy...";
        text = System.String.Empty;
    }


    /// <summary>
    /// Coroutine that appends message to text one character per letterPause seconds, incrementing
    /// count for each and playing the optional letter sound. isQuit is checked only before the
    /// loop, so opening the quit panel later does not stop it. Count and text must be reset before
    /// it starts; otherwise count passes message.Length and OnGUI never reaches its blinking-button
    /// branch.
    /// </summary>
    public virtual IEnumerator TypeText()
    {
        if (!isQuit)
        {
            for (int i = 0; i < message.Length; i++)
            {
                count++;
                text += message[i];

                if (soundletter) audio.PlayOneShot(soundletter);
                yield return new WaitForSeconds(letterPause);
            }
        }
    }

    /// <summary>
    /// Same as TypeText but for message2, which leads to scene2 instead of scene1.
    /// </summary>
    public virtual IEnumerator TypeText2()
    {
        if (!isQuit)
        {
            for (int i = 0; i < message2.Length; i++)
            {
                count++;
                text += message2[i];

                if (soundletter) audio.PlayOneShot(soundletter);
                yield return new WaitForSeconds(letterPause);
            }
        }
    }

    /// <summary>
    /// Polls Escape, then reapplies the sound setting and the level lock states from PlayerPrefs
    /// every frame, so values saved by OnGUI take effect on the next frame.
    /// </summary>
    public virtual void Update()
    {


        // Escape backs out one step at a time in this priority: a message screen returns to the
        // level window, the level window closes to the home screen, help closes, and on the home
        // screen it toggles the quit panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            audio.volume = 1;

            if (showtext)
            {
                showtext = false;
                isQuit = false;
                count = 0;
                level_window = true;
                text = null;
                // Stops the typing coroutine so it cannot keep appending to text after text was
                // cleared.
                StopAllCoroutines();
            }
            else if (showtext2)
            {
                showtext2 = false;
                isQuit = false;
                count = 0;
                level_window = true;
                text = null;
                StopAllCoroutines();
            }

            else if (level_window)
            {
                level_window = false;
                // The panel is turned off explicitly because OnGUI only ever activates it.
                levelPanel.SetActive(false);
                showlevelad = false;
                hidebackad = true;
            }

            else if (help_window)
            {
                help_window = false;
                isPlay = false;
                bannerAd = true;
            }

            else
            {
                // Toggling lets a second Escape close the quit panel, raising the matching show or
                // hide request.
                isQuit = !isQuit;
                if (isQuit)
                    showquitad = true;
                else
                {
                    showquitad = false;
                    hidequitad = true;
                }
            }
        }


        //---------------//
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            AudioListener.volume = 1;
            AudioListenerObj.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            // Sound off both zeroes the global listener volume and deactivates AudioListenerObj.
            AudioListener.volume = 0;
            AudioListenerObj.gameObject.SetActive(false);
        }

        // The next level's button replaces its lock button only when the previous level's clear
        // key holds exactly "True"; any other value shows the lock.
        if (PlayerPrefs.GetString("Level1Clear") == "True")
        {
            level2lockbtn.SetActive(false);
            level2btn.SetActive(true);
        }
        else
        {
            level2lockbtn.SetActive(true);
            level2btn.SetActive(false);
        }

        if (PlayerPrefs.GetString("Level2Clear") == "True")
        {
            level3lockbtn.SetActive(false);
            level3btn.SetActive(true);
        }
        else
        {
            level3lockbtn.SetActive(true);
            level3btn.SetActive(false);
        }
        if (PlayerPrefs.GetString("Level3Clear") == "True")
        {
            level4lockbtn.SetActive(false);
            level4btn.SetActive(true);
        }
        else
        {
            level4lockbtn.SetActive(true);
            level4btn.SetActive(false);
        }



    }
    /// <summary>
    /// Runs once per GUI event, possibly several times a frame. It picks hover rectangles, then
    /// draws the screen chosen by the flags, while the message label is drawn in every state except
    /// quit.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = mySkin;

        Rect currenplayRect = smallplayRect;
        // Hover is tested on the small rectangle only, so the button shrinks again once the
        // pointer leaves the small area, even if it is still inside the big one.
        if (smallplayRect.Contains(Event.current.mousePosition))
            currenplayRect = bigplayRect;

        Rect currenhelpRect = smallhelpRect;
        if (smallhelpRect.Contains(Event.current.mousePosition))
            currenhelpRect = bighelpRect;

        Rect currenmoregameRect = smallmoregameRect;
        if (smallmoregameRect.Contains(Event.current.mousePosition))
            currenmoregameRect = bigmoregameRect;

        Rect currenshareRect = smallshareRect;
        if (smallshareRect.Contains(Event.current.mousePosition))
            currenshareRect = bigshareRect;

        Rect currensoundonRect = smallsoundonRect;
        if (smallsoundonRect.Contains(Event.current.mousePosition))
            currensoundonRect = bigsoundonRect;

        Rect currensoundoffRect = smallsoundoffRect;
        if (smallsoundoffRect.Contains(Event.current.mousePosition))
            currensoundoffRect = bigsoundoffRect;

        Rect currenbackRect = smallbackRect;
        if (smallbackRect.Contains(Event.current.mousePosition))
            currenbackRect = bigbackRect;

        Rect currenproceedRect = smallproceedRect;
        if (smallproceedRect.Contains(Event.current.mousePosition))
            currenproceedRect = bigproceedRect;




        // While the quit panel is up none of the immediate-mode buttons are drawn, so only
        // quitPanel's own controls respond.
        if (!isQuit)
        {

            quitPanel.SetActive(false);


            if (!level_window && !showtext && !help_window && !showtext2)
            {
                // The wall is 13% of screen height wide and keeps a 60:11 height ratio; at 720
                // pixels high that is about 94 by 511.
                GUI.DrawTexture(new Rect(Screen.width * 0.01f, Screen.height * 0.08f, Screen.height * 0.13f, Screen.height * 0.13f * 60 / 11), bg_wall);
                // The title keeps a 512:192 aspect; at 1280 pixels wide it is drawn 512 by 192.
                GUI.DrawTexture(new Rect(Screen.width * 0.41f, Screen.height * 0.01f, Screen.width * 0.4f, Screen.width * 0.4f * 192 / 512), texTitle);

                if (GUI.Button(currenplayRect, string.Empty, mySkin.customStyles[1]) == true)
                {
                    // Menu audio stays muted while the level screen is open and returns to 1 when
                    // it closes through Escape or backbtn_levelscreen.
                    audio.volume = 0;
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    level_window = true;
                    showlevelad = true;
                }


                if (GUI.Button(currenhelpRect, string.Empty, mySkin.customStyles[14]) == true)
                {
                    audio.volume = 0;
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    help_window = true;
                    isPlay = true;
                    hidemybanner = true;
                }
            }

            //-------Help Function--------------//
            if (help_window)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpScreen);

                // An invisible full-screen button, so a click anywhere closes the help screen.
                if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, mySkin.customStyles[15]) == true)
                {
                    help_window = false;
                    isPlay = false;
                    bannerAd = true;
                    audio.volume = 1;
                }
            }

            if (showtext)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), generalOfficerScreen);
                // Typing has finished exactly when count equals message.Length.
                if (count == message.Length)
                {
                    // Blink cycle over 80 calls: blinkButton turns on at call 21 and off at 80,
                    // when the timer wraps, so the proceed button shows for calls 21 to 79 and
                    // hides for the first 20.
                    timer++;

                    if (timer > 20 && timer < 40)
                        blinkButton = true;

                    if (timer == 80)
                    {
                        blinkButton = false;
                        timer = 0;
                    }

                    if (blinkButton && GUI.Button(currenproceedRect, string.Empty, mySkin.customStyles[11]) == true)
                    {
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                            AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                        timer = 0;
                        // Load only shows the device activity indicator; LoadLevel performs the
                        // actual scene change.
                        Load();
                        Application.LoadLevel("scene1");
                    }
                }

                else if (count != message.Length && GUI.Button(currenproceedRect, string.Empty, mySkin.customStyles[11]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    // Skipping mid-typing stops the coroutine and shows the whole message before
                    // loading scene1.
                    StopAllCoroutines();
                    text = message;
                    Load();
                    Application.LoadLevel("scene1");

                }
                // Back returns to the level window and clears the typing state, so a later
                // TypeText starts from zero.
                if (GUI.Button(currenbackRect, string.Empty, mySkin.customStyles[13]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    showtext = false;
                    isQuit = false;
                    level_window = true;

                    count = 0;
                    text = null;

                    StopAllCoroutines();
                }

            }
            if (showtext2)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), generalOfficerScreen);
                // Same flow as the showtext block, but for message2 and scene2.
                if (count == message2.Length)
                {
                    timer++;

                    if (timer > 20 && timer < 40)
                        blinkButton = true;

                    if (timer == 80)
                    {
                        blinkButton = false;
                        timer = 0;
                    }

                    if (blinkButton && GUI.Button(currenproceedRect, string.Empty, mySkin.customStyles[11]) == true)
                    {
                        if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                        timer = 0;
                        Load();
                        Application.LoadLevel("scene2");
                    }
                }

                else if (count != message2.Length && GUI.Button(currenproceedRect, string.Empty, mySkin.customStyles[11]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    StopAllCoroutines();
                    text = message2;
                    Load();
                    Application.LoadLevel("scene2");

                }
                if (GUI.Button(currenbackRect, string.Empty, mySkin.customStyles[13]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    showtext2 = false;
                    isQuit = false;
                    count = 0;
                    level_window = true;
                    text = null;
                    StopAllCoroutines();
                }

            }
            // Drawn in every non-quit state, so text has to be emptied whenever a message screen
            // is left.
            GUI.Label(new Rect(Screen.width * 0.48f, Screen.height * 0.26f, Screen.width * 0.14f, Screen.height * 0.21f), text, mySkin.customStyles[10]);



            //------------------------

            //  ---------Level Screen -------//
            if (level_window)
            {
                // Reapplied on every OnGUI call while level_window is set.
                audio.volume = 0;
                levelPanel.SetActive(true);
            }

            if (!level_window && !showtext && !help_window && !showtext2)
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    if (GUI.Button(currensoundonRect, string.Empty, mySkin.customStyles[4]) == true)
                    {
                        // Saved immediately; Update mutes the listener on the next frame.
                        PlayerPrefs.SetString("SoundOn", "False");
                        PlayerPrefs.Save();
                    }
                }
                else if (GUI.Button(currensoundoffRect, string.Empty, mySkin.customStyles[5]) == true)
                {
                    // Played regardless of the setting, since this button only shows while sound
                    // is off and is switching it on.
                    AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    PlayerPrefs.SetString("SoundOn", "True");
                    PlayerPrefs.Save();
                }
            }
            if (!level_window && !showtext && !help_window && !showtext2)
            {
                if (GUI.Button(currenmoregameRect, string.Empty, mySkin.customStyles[6]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                }

                if (GUI.Button(currenshareRect, string.Empty, mySkin.customStyles[7]) == true)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
                    // Raised only here; Start clears it.
                    shareAdbool = true;

                }
            }
        }
        //----------- Quit Game ------------//
        else
        {
            // Activated on every OnGUI call while isQuit holds; once noquit or an Escape toggle
            // clears isQuit, the branch above hides it again.
            quitPanel.SetActive(true);
        }

    }
    /// <summary>
    /// Shows the large Android activity indicator so the device displays progress while the next
    /// scene loads.
    /// </summary>
    public virtual void Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    public virtual void yesquit()
    {
        Application.Quit();
    }
    public virtual void noquit()
    {
        // Hides the panel immediately; OnGUI would otherwise hide it on its next call after isQuit
        // is cleared.
        isQuit = false;
        quitPanel.SetActive(false);
    }
    public virtual void level1ftn()
    {
        // Level one has no unlock check.
        if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
        Application.LoadLevel("scene1");
    }
    public virtual void level2ftn()
    {
        // Re-checks the unlock key so this method cannot load scene2 before Level1Clear is "True",
        // matching the button swap in Update.
        if (PlayerPrefs.GetString("Level1Clear") == "True")
        {
            if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
            Application.LoadLevel("scene2");

        }
    }
    public virtual void level3ftn()
    {
        if (PlayerPrefs.GetString("Level2Clear") == "True")
        {
            if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
            Application.LoadLevel("scene3");

        }
    }
    public virtual void level4ftn()
    {
        if (PlayerPrefs.GetString("Level3Clear") == "True")
        {
            if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
            Application.LoadLevel("scene4");

        }
    }

    public virtual void backbtn_levelscreen()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(buttonClick, cam.transform.position);
        // Restores the menu audio muted on entering the level screen, and clears level_window so
        // OnGUI stops reactivating levelPanel.
        audio.volume = 1;
        level_window = false;
        levelPanel.SetActive(false);
        showlevelad = false;
    }

}
