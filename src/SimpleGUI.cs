/*
 * Runs the in-game flow for a four-level scene. Start reads the static level-clear flags to turn
 * on one level object and place the player. Update turns the enemy count and health into
 * level-clear and game-over states and handles Escape. OnGUI draws the health bar and the pause,
 * game-over and level-clear overlays, whose buttons set the flags and then reload this scene or
 * load scene index 1. The flags and state bools are static, so they outlive a scene reload and are
 * also read by healthBar and movePlayer.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SimpleGUI : MonoBehaviour {

    /// <summary>
    /// Button styles are looked up by index in customStyles: 2 pause, 3 resume, 4 and 6 restart, 5
    /// menu, 7 next. Start also indexes 8, so the skin needs at least nine custom styles or Start
    /// throws.
    /// </summary>
    public GUISkin skin;
    /// <summary>
    /// Static so other scripts can read the current state; Start clears all three on every scene
    /// load.
    /// </summary>
    public static bool IsPause;
    public static bool isGameOver;
    public static bool isLevelClear;
    public Texture BgTex;
    public Texture pausedTex;
    public Texture MCTex;
    public Texture MFTex;
    int bestScore;
    /// <summary>
    /// Each button has a small and a big rect; on every OnGUI call one of the pair is copied into
    /// the matching unsuffixed rect, depending on hover.
    /// </summary>
    Rect LCsmallrestartRect;
    Rect LCbigrestartRect;
    Rect smallrestartRect;
    Rect bigrestartRect;
    Rect smallresumeRect;
    Rect bigresumeRect;
    Rect smallmenuRect;
    Rect bigmenuRect;
    Rect smallnextRect;
    Rect bignextRect;
    Rect smallgameovermenu;
    Rect biggameovermenu;
    Rect smallgameoverRestart;
    Rect biggameoverRestart;
    Rect restartRect;
    Rect resumeRect;
    Rect menuRect;
    Rect nextRect;
    Rect LCrestartRect;
    Rect gameovermenu;
    Rect gameoverRestart;
    public static int Myscore;
    public static int FinalScore;
    /// <summary>
    /// Refilled every Update with the objects tagged Enemy.
    /// </summary>
    public GameObject[] AlienCount;
    public GameObject healthBox;
    /// <summary>
    /// Absolute Time.time at which the health box renderer flips next; onoff holds its current
    /// visibility.
    /// </summary>
    public double timer;
    public bool onoff;
    public Quaternion rotation;
    public GameObject player;
    /// <summary>
    /// Progress flags, set in order, level1 first. Being static they survive Application.LoadLevel,
    /// which is how the buttons pass the chosen level to the next Start.
    /// </summary>
    public static bool level1clear;
    public static bool level2clear;
    public static bool level3clear;
    public static bool level4clear;
    public static bool gamecomplete;

    /// <summary>
    /// The player's live health, lowered by healthBar.OnTriggerEnter. Game over
    /// triggers only once it drops below zero, so a value of exactly 0 does not end the game.
    /// </summary>
    public static float playerHealth = 500;
    /// <summary>
    /// Takes the value of playerHealth in OnGUI whenever health differs from INITIAL_HEALTH.
    /// </summary>
    public static float currentHealth = 102;
    int INITIAL_HEALTH = 500;

    /// <summary>
    /// Health bar frame size, set from Screen.height in Start and used by the bar and its border in
    /// OnGUI.
    /// </summary>
    float btnHealthX;
    float btnHealthY;
    float btnHealthXsec;
    float btnHealthYsec;
    float btnHealthWidth;
    float btnHealthHeight;

    //newclock
    public Texture clockBG;
    public Texture clockFG;
    float newBarWidth;
    private float clockFGMaxWidth;

    public GameObject level1;
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;

    /// <summary>
    /// One-shot guards for the level-clear and game-over ads; Start sets both true, so each ad is
    /// requested at most once per scene load.
    /// </summary>
    bool isShowAd;
    bool isShowAd1;
    public static bool gamereload;

    void Start() {
        isShowAd = true;
        isShowAd1 = true;
        gamecomplete = false;
        gamereload = false;
        // Font sizes follow screen height: at 1080 px high, style 8 gets (int)86.4 = 86 and style
        // 0 gets 54.
        skin.customStyles[8].fontSize = (int)(0.08f * Screen.height);
        skin.customStyles[0].fontSize = (int)(0.05f * Screen.height);


        //Resume game from pause menu
        smallrestartRect = new Rect(Screen.width * 0.68f, Screen.height * 0.27f, Screen.width * 0.23f, Screen.width * 0.09f);
        bigrestartRect = new Rect(Screen.width * 0.67f, Screen.height * 0.26f, Screen.width * 0.26f, Screen.width * 0.12f);
        smallresumeRect = new Rect(Screen.width * 0.68f, Screen.height * 0.67f, Screen.width * 0.23f, Screen.width * 0.09f);
        bigresumeRect = new Rect(Screen.width * 0.67f, Screen.height * 0.66f, Screen.width * 0.26f, Screen.width * 0.12f);
        smallmenuRect = new Rect(Screen.width * 0.68f, Screen.height * 0.47f, Screen.width * 0.23f, Screen.width * 0.09f);
        bigmenuRect = new Rect(Screen.width * 0.67f, Screen.height * 0.46f, Screen.width * 0.26f, Screen.width * 0.12f);

        //Next level from level cleared
        smallnextRect = new Rect(Screen.width * 0.68f, Screen.height * 0.67f, Screen.width * 0.23f, Screen.width * 0.09f);
        bignextRect = new Rect(Screen.width * 0.67f, Screen.height * 0.66f, Screen.width * 0.26f, Screen.width * 0.12f);
        LCsmallrestartRect = new Rect(Screen.width * 0.68f, Screen.height * 0.27f, Screen.width * 0.23f, Screen.width * 0.09f);
        LCbigrestartRect = new Rect(Screen.width * 0.67f, Screen.height * 0.26f, Screen.width * 0.26f, Screen.width * 0.12f);

        //game over
        smallgameovermenu = new Rect(Screen.width * 0.68f, Screen.height * 0.47f, Screen.width * 0.23f, Screen.width * 0.09f);
        biggameovermenu = new Rect(Screen.width * 0.67f, Screen.height * 0.46f, Screen.width * 0.26f, Screen.width * 0.12f);
        smallgameoverRestart = new Rect(Screen.width * 0.68f, Screen.height * 0.27f, Screen.width * 0.23f, Screen.width * 0.09f);
        biggameoverRestart = new Rect(Screen.width * 0.67f, Screen.height * 0.26f, Screen.width * 0.26f, Screen.width * 0.12f);

        // These statics outlive a reload, so without this reset a restart after game over would
        // reopen the game-over screen at once. Health is static too and keeps whatever the last
        // attempt left, so it is set back to 500 here.
        IsPause = false;
        isGameOver = false;
        isLevelClear = false;
        playerHealth = INITIAL_HEALTH;


        // Pause and game over leave Time.timeScale at 0, and that global setting carries over a
        // scene load, so it is restored here.
        Time.timeScale = 1f;


        //Sound
        if (PlayerPrefs.GetString("SoundOn") == "True")
            AudioListener.volume = 1;
        else if (PlayerPrefs.GetString("SoundOn") == "False")
            AudioListener.volume = 0;

        // At 1080 px high the frame is (int)358.56 = 358 by (int)46.44 = 46 px.
        clockFGMaxWidth = clockFG.width;
        btnHealthWidth = (int)(Screen.height * 0.332f);
        btnHealthHeight = (int)(Screen.height * 0.043f);
        btnHealthX = (int)(Screen.height * 1.1365f);
        btnHealthY = (int)(Screen.height * 0.03f);



        //level1
        if (level1clear == false && level2clear == false && level3clear == false && level4clear == false) {
            isLevelClear = false;
            level1.SetActive(true);
            level2.SetActive(false);
            level3.SetActive(false);
            level4.SetActive(false);

            player.transform.position = new Vector3(-205.5f, 310.39f, 502.5f);
            player.transform.eulerAngles = new Vector3(0, 94.51678f, 0);
        }

        //level2
        if (level1clear == true && level2clear == false && level3clear == false && level4clear == false) {
            isLevelClear = false;
            level1.SetActive(false);
            level2.SetActive(true);
            level3.SetActive(false);
            level4.SetActive(false);

            player.transform.eulerAngles = new Vector3(0, 182.402f, 0);
            player.transform.position = new Vector3(-215.98f, 310.39f, 491.04f);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioListener.volume = 1;

        }

        //level3
        if (level1clear == true && level2clear == true && level3clear == false && level4clear == false) {
            isLevelClear = false;
            level1.SetActive(false);
            level2.SetActive(false);
            level3.SetActive(true);
            level4.SetActive(false);
            player.transform.eulerAngles = new Vector3(0, 7.526184f, 0);
            player.transform.position = new Vector3(-217.19f, 310.39f, 514.24f);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioListener.volume = 1;

        }

        //level4
        if (level1clear == true && level2clear == true && level3clear == true && level4clear == false) {
            isLevelClear = false;
            level1.SetActive(false);
            level2.SetActive(false);
            level3.SetActive(false);
            level4.SetActive(true);
            player.transform.position = new Vector3(-226.8f, 310.39f, 500.9f);
            player.transform.eulerAngles = new Vector3(0, -84.20595f, 0);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioListener.volume = 1;
        }


        //game complete
        if (level1clear == true && level2clear == true && level3clear == true && level4clear == true) {
            isLevelClear = false;
            level1.SetActive(true);
            level2.SetActive(false);
            level3.SetActive(false);
            level4.SetActive(false);
            player.transform.position = new Vector3(-205.5f, 310.39f, 502.5f);
            player.transform.eulerAngles = new Vector3(0, 94.51678f, 0);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioListener.volume = 1;

        }
    }

    void Update() {

        // While an object named HP_FBX exists, the health box renderer flips every 0.4 s. For
        // example, at Time.time 3.05 with timer 3.0, timer becomes 3.45 and the renderer toggles.
        if (GameObject.Find("HP_FBX")) {
            if (Time.time > timer) {
                timer = Time.time + 0.4;
                onoff = !onoff;
                healthBox.GetComponent<Renderer>().enabled = onoff;
            }
        }

        // Because this search runs every frame, level clear follows the live count. Each frame
        // with no Enemy-tagged objects sets it and mutes audio, and if an enemy appears again the
        // flag is cleared.
        AlienCount = GameObject.FindGameObjectsWithTag("Enemy"); //find all aliens
        print("Alien Count: " + AlienCount.Length); //count total aliens

        if (AlienCount.Length <= 0) { //if aliens = 0
            isLevelClear = true; //show level clear
            AudioListener.volume = 0;
        }

        else
            isLevelClear = false;

        // Only ever set here; the game-over buttons and Start clear it.
        if (playerHealth < 0) //if health is low
        {
            isGameOver = true; //show game over
        }

        // Each Escape press toggles pause and requests an ad. Pausing mutes and freezes time;
        // unpausing restores time and brings sound back only when the preference is "True".
        if (Input.GetKeyDown(KeyCode.Escape)) //if escape pressed
        {
            AdsManager.SharedObject().ShowHeyzapInterstitial();
            IsPause = !IsPause; //pause

            if (IsPause) {
                AudioListener.volume = 0;
                Time.timeScale = 0f;
            } else if (!IsPause) {
                Time.timeScale = 1f;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;

            }
        }
    }

    /// <summary>
    /// Draws in a fixed order: the health bar, then the hover-sized rects, then the pause,
    /// game-over and level-clear overlays. More than one overlay is drawn in the same call when
    /// their flags are set together.
    /// </summary>
    void OnGUI() {
        // Bar width = health / INITIAL_HEALTH × frame width / 1.23. For example, health 250 with a
        // 358 px frame gives about 145 px.
        if (playerHealth == INITIAL_HEALTH)
            newBarWidth = playerHealth / INITIAL_HEALTH * btnHealthWidth / 1.23f;
        else {
            currentHealth = playerHealth;
            newBarWidth = currentHealth / INITIAL_HEALTH * btnHealthWidth / 1.23f; //Use the px width for this bar
        }

        // The bar and its border are hidden whenever any overlay is up.
        if (!IsPause && !isGameOver && !isLevelClear) {

            // At health 0 or below, only the border is drawn.
            if (playerHealth > 0) //if player is alive
            {
                //draw healthbar with newBarWidth
                GUI.DrawTexture(new Rect(Screen.width * 0.037f, Screen.height * 0.07f, newBarWidth, //newbarwidth
                                    btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
            }

            //clock border
            GUI.DrawTexture(new Rect(Screen.width * .01f, Screen.height * .039f, btnHealthWidth, btnHealthHeight), clockBG);
        }

        // The skin is set before any button is drawn; the textures above do not use it.
        GUI.skin = skin;
        ////------------rect                                  

        restartRect = smallrestartRect;

        if (smallrestartRect.Contains(Event.current.mousePosition)) {
            restartRect = bigrestartRect;
        }

        resumeRect = smallresumeRect;

        if (smallresumeRect.Contains(Event.current.mousePosition)) {
            resumeRect = bigresumeRect;
        }

        menuRect = smallmenuRect;

        if (smallmenuRect.Contains(Event.current.mousePosition)) {
            menuRect = bigmenuRect;
        }

        nextRect = smallnextRect;

        if (smallnextRect.Contains(Event.current.mousePosition)) {
            nextRect = bignextRect;
        }

        gameovermenu = smallgameovermenu;

        if (smallgameovermenu.Contains(Event.current.mousePosition)) {
            gameovermenu = biggameovermenu;
        }

        gameoverRestart = smallgameoverRestart;

        if (smallgameoverRestart.Contains(Event.current.mousePosition)) {
            gameoverRestart = biggameoverRestart;
        }
        LCrestartRect = LCsmallrestartRect;

        if (LCsmallrestartRect.Contains(Event.current.mousePosition)) {
            LCrestartRect = LCbigrestartRect;
        }

        ////////====================PAUSE
        if (!IsPause && !isGameOver && !isLevelClear) {
            //when not pause and not gameover and not level clear
            if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.1f, Screen.width * 0.07f, //pause button
                    Screen.height * 0.09f), string.Empty, skin.customStyles[2])) {
                // A click only sets the flag and mutes; the IsPause block below freezes time in
                // this same call.
                AdsManager.SharedObject().ShowHeyzapInterstitial();
                IsPause = true;
                AudioListener.volume = 0;
            }
        }

        // OnGUI runs several times per frame, so the timescale is set again on every call while
        // paused; the ad is requested once, where the game pauses.
        if (IsPause) {
            Time.timeScale = 0.0f;

            GUI.DrawTexture(new Rect(Screen.width * 0.0f, Screen.height * 0.13f, Screen.width, Screen.height * 0.88f), pausedTex); //show pause menu

            // Sound returns only when the preference is "True"; otherwise it stays muted as
            // pausing left it.
            if (GUI.Button(resumeRect, string.Empty, skin.customStyles[3])) //resume button
            {
                IsPause = false;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;
                Time.timeScale = 1.0f;
            }

            // Each flag block below writes back the values its condition just tested, so the flags
            // end unchanged and the reload restarts the level in progress.
            if (GUI.Button(restartRect, string.Empty, skin.customStyles[4])) //restart button
            {
                Load();
                IsPause = false;
                Time.timeScale = 1.0f;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;

                if (level1clear == false && level2clear == false && level3clear == false && level4clear == false) {
                    print("level");
                    level1clear = false;
                    level2clear = false;
                    level3clear = false;
                    level4clear = false;
                }

                if (level1clear == true && level2clear == false && level3clear == false && level4clear == false) {
                    print("level 2 ");
                    level2clear = false;
                    level1clear = true;
                    level3clear = false;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == false && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = false;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == true && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = true;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }

                // Reloads the current scene; the new Start picks the level from the unchanged
                // flags.
                Application.LoadLevel(Application.loadedLevel);
            }

            // Loads scene index 1 without touching the level flags, so the next run of this scene
            // starts at the same level.
            if (GUI.Button(menuRect, string.Empty, skin.customStyles[5])) //menu button
            {
                Load();
                IsPause = false;
                Time.timeScale = 1.0f;
                Application.LoadLevel(1);

            }
        }

        ////////==========================================GAME OVER
        if (isGameOver) {
            // Game over mutes and freezes time on every call, and clears IsPause so the pause
            // overlay is not drawn from the next call on.
            AudioListener.volume = 0;
            Time.timeScale = 0.0f; //freeze the time
            IsPause = false;
            GUI.DrawTexture(new Rect(Screen.width * 0.0f, Screen.height * 0.13f, Screen.width, Screen.height * 0.88f), MFTex); //show gameover

            // As with the pause restart, the flags are written back unchanged and the failed level
            // reloads.
            if (GUI.Button(gameoverRestart, string.Empty, skin.customStyles[6])) //gameover Restart button
            {
                Load();
                Time.timeScale = 1f;
                isGameOver = false;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;

                if (level1clear == false && level2clear == false && level3clear == false && level4clear == false) {
                    print("level");
                    level1clear = false;
                    level2clear = false;
                    level3clear = false;
                    level4clear = false;
                }

                if (level1clear == true && level2clear == false && level3clear == false && level4clear == false) {
                    print("level 2 ");
                    level2clear = false;
                    level1clear = true;
                    level3clear = false;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == false && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = false;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == true && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = true;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }
                Application.LoadLevel(Application.loadedLevel);


            }

            if (GUI.Button(gameovermenu, string.Empty, skin.customStyles[5])) //Gameover Menu button
            {
                Load();
                isGameOver = false;
                Time.timeScale = 1f;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;
                Application.LoadLevel(1);
            }
            // The ad is requested on the first game-over call only; the guard is reset when the
            // reloaded scene runs Start.
            if (isShowAd1) {
                AdsManager.SharedObject().ShowHeyzapInterstitial();//ads
                isShowAd1 = false;
            }
        }


        ////===============level clear
        if (isLevelClear) {
            // Level clear does not freeze time itself. Update keeps this overlay up, with audio
            // muted, only while no Enemy-tagged object exists.
            GUI.DrawTexture(new Rect(Screen.width * 0.0f, Screen.height * 0.13f, Screen.width, Screen.height * 0.88f), MCTex); //show level clear

            // Replays the level just cleared, since the flag blocks leave the flags unchanged.
            if (GUI.Button(LCrestartRect, string.Empty, skin.customStyles[6])) {
                Load();
                Time.timeScale = 1f;

                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;

                if (level1clear == false && level2clear == false && level3clear == false && level4clear == false) {
                    print("level");
                    level1clear = false;
                    level2clear = false;
                    level3clear = false;
                    level4clear = false;
                }

                if (level1clear == true && level2clear == false && level3clear == false && level4clear == false) {
                    print("level 2 ");
                    level2clear = false;
                    level1clear = true;
                    level3clear = false;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == false && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = false;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }
                if (level1clear == true && level2clear == true && level3clear == true && level4clear == false) {
                    print("level 3 loaded");
                    level3clear = true;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }

                Application.LoadLevel(Application.loadedLevel);


            }

            // Uses the pause menu's rect, which sits where the game-over menu button does.
            if (GUI.Button(menuRect, string.Empty, skin.customStyles[5])) {
                Load();
                Time.timeScale = 1;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1;
                Application.LoadLevel(1);
            }

            if (GUI.Button(nextRect, string.Empty, skin.customStyles[7])) //next button
            {
                // The next button sets the first uncleared flag, and the reload then makes Start
                // activate the following level. The else-if chain makes sure only one flag
                // advances per click. With all four set, level 1 was played again, so Next goes on
                // to level 2.
                if (level1clear == false && level2clear == false && level3clear == false && level4clear == false) {
                    level1clear = true;
                    level2clear = false;
                    level3clear = false;
                    level4clear = false;
                }

                else if (level1clear == true && level2clear == false && level3clear == false && level4clear == false) {
                    level2clear = true;
                    level1clear = true;
                    level3clear = false;
                    level4clear = false;
                }

                else if (level1clear == true && level2clear == true && level3clear == false && level4clear == false) {
                    level3clear = true;
                    level1clear = true;
                    level2clear = true;
                    level4clear = false;
                }

                else if (level1clear == true && level2clear == true && level3clear == true && level4clear == false) {
                    level3clear = true;
                    level1clear = true;
                    level2clear = true;
                    level4clear = true;
                }

                else if (level1clear == true && level2clear == true && level3clear == true && level4clear == true) {
                    level1clear = true;
                    level2clear = false;
                    level3clear = false;
                    level4clear = false;
                }


                // The reload makes Start read the advanced flags. For example, while level 2 is
                // played the flags are T,F,F,F; Next sets level2clear, giving T,T,F,F, and the
                // reloaded Start activates level 3.
                Application.LoadLevel(Application.loadedLevel);
                Time.timeScale = 1f;
            }
            // Requested on the first level-clear call only.
            if (isShowAd) {
                AdsManager.SharedObject().ShowAdmobInterstitial(); //ads
                isShowAd = false;
            }
        }
    }


    /// <summary>
    /// Starts the large native activity spinner before a scene load; nothing in this class stops
    /// it.
    /// </summary>
    void Load() {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }
}
