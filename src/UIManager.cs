/*
 * Drives the whole immediate-mode interface of the game from OnGUI: the main menu, pause menu,
 * results, review prompt, goals and daily challenge screens, shop, revive offer and in-run HUD.
 * Awake rolls the daily challenge state forward, finds the audio, mission and level managers,
 * positions the characters and, when a restart asked for it, starts a run at once. Update runs the
 * start delay, the head-start button slide, touch scrolling and character preview visibility.
 * OnGUI reads MenuID, PauseID, ShopID and MissionID to pick which panels to draw, and changes them
 * when buttons are clicked. Persistent progress such as coins, upgrade levels, unlocks, mission
 * counters and challenge dates lives in PlayerPrefs and is read and written directly on every use.
 */
using UnityEngine;
using System;

/// <summary>
/// Screen state is a pair of ints. MenuID is 0 during a run, 1 for the main menu or results, 2 for
/// goals, 5 for the shop and 77 for the review prompt. PauseID is 0 when not paused, 1 for the
/// pause menu and 2 for goals opened from pause.
/// </summary>
public class UIManager : MonoBehaviour {
    /// <summary>
    /// Seconds after load before a tap on the main menu can start a run. Update counts it down and
    /// clamps it to exactly 0, and both TapMsg and the start check compare it with == 0.
    /// </summary>
    public float PlayTimer = 1.5f;

	/// <summary>
	/// Vertical offset of the in-run head-start button. A starting run sets it to -Size*1.5 so the
	/// button sits above the screen, and Update then slides it down.
	/// </summary>
	[HideInInspector]
    public float HeadStartY;

    /// <summary>
    /// While above 0, Update slides the head-start button into view and OnGUI may draw it. At
    /// exactly 0 during a run, Update moves the offset back up and OnGUI stops drawing the button.
    /// </summary>
    public float HeadStartTimer;
    /// <summary>
    /// Base cost of one power-up upgrade. The shop charges the current level times this value, so
    /// with 1000 going from level 1 to 2 costs 1000 and from level 4 to 5 costs 4000, which makes
    /// 10000 in all to reach the maximum.
    /// </summary>
    public int PowerUPPrice = 1000;
    /// <summary>
    /// Upgrades are offered while a power-up's stored level is below this value, and the row shows
    /// Full! once it is reached. Levels default to 1, so a value of 5 allows four purchases.
    /// </summary>
    public int PowerUPMaxLevel = 5;

    /// <summary>
    /// Copied into the controller's CountDown when a run starts. OnGUI draws digits only once the
    /// value rounds to 3 or less, so with 4 the first half second shows nothing.
    /// </summary>
    public float CountDownTimer = 4;
    public float LoosingCountDownTimer = 5;

    /// <summary>
    /// Selectable characters. The index matches PlayerID and the PlayerUnlocked&lt;n&gt;
    /// PlayerPrefs keys. LoadPlayers never reads a key for index 0, so that entry's Unlocked flag
    /// keeps its inspector value.
    /// </summary>
    public PlayersVars[] Players;

    [HideInInspector]
    public GameObject Player;

    [HideInInspector]
    public int PlayerID;

    /// <summary>
    /// Serializable so each entry can be filled in the inspector with the character object, its
    /// shop price, whether it is owned and the text shown under it in the shop.
    /// </summary>
    [Serializable]
    public class PlayersVars {
        public GameObject Obj;
        public int Price;
        public bool Unlocked;
        public string Description;
    }

    /// <summary>
    /// Combined into game_link, which Application.OpenURL opens when the review prompt is answered
    /// Yes.
    /// </summary>
    private static string package_id = "com.example.spacegame";

    private string game_link = "market://details?id=" + package_id;

    //Skins and Textures
    public bool UseCustomSkin;
    /// <summary>
    /// Used as GUI.skin unless UseCustomSkin is set, in which case ColoredGUISkin.actualSkin is
    /// used. OnGUI chooses between them at the start of every call.
    /// </summary>
    public GUISkin Skin;
    /// <summary>
    /// Style of the large centered countdown text. OnGUI sets its font size to a fifth of the
    /// screen width on each call, so inspector font sizes are overwritten.
    /// </summary>
    public GUIStyle MsgStyle;
    public Texture2D Logo;
    public Texture2D Coin;
    public Texture2D Nitro;
    public Texture2D Shield;
    public Texture2D Double;
    public Texture2D Magnet;

    public Texture2D HeadStartTexture;
    public Texture2D ItemTexture;

    public Texture2D RightArrow;
    public Texture2D LeftArrow;

    public Texture2D BackTexture;
    public Texture2D PauseTexture;
    public Texture2D PlayTexture;

    public Texture2D ProgressBar;

    public Texture2D CheckTexture;

    public Texture2D SoundON;
    public Texture2D SoundOFF;
    public Texture2D MusicON;
    public Texture2D MusicOFF;

    [HideInInspector]
    public bool ChallengeON;

    //Menu Vars
    [HideInInspector]
    public int MenuID;

    /// <summary>
    /// 0 means not paused, 1 the pause menu and 2 the goals screen opened from pause. Awake sets it
    /// to 0, which replaces this initializer before any frame is drawn.
    /// </summary>
    [HideInInspector]
    public int PauseID = 1;

    /// <summary>
    /// Layout unit that Awake sets to a sixth of the screen height with integer division, so a
    /// height of 1080 gives 180. Nearly every rectangle and font size in OnGUI is a multiple or
    /// fraction of it.
    /// </summary>
    [HideInInspector]
    public int Size;

    /// <summary>
    /// Shop tab: 1 for characters, 2 for power-ups. Back resets it to 0 when the shop is left.
    /// </summary>
    [HideInInspector]
    public int ShopID;

    /// <summary>
    /// Goals screen tab: 1 for missions, 2 for the daily challenge. It is separate from
    /// Manager.MissionID, which selects the current mission.
    /// </summary>
    [HideInInspector]
    public int MissionID;

    /// <summary>
    /// Scroll offset of the power-up list. Both GUI.BeginScrollView in OnGUI and touch drags in
    /// Update change it.
    /// </summary>
    [HideInInspector]
    public Vector2 ScrollPosition = Vector2.zero;

    /// <summary>
    /// Text color read from the button style at the start of each OnGUI call. Labels and buttons
    /// tinted green are restored to it afterwards.
    /// </summary>
    [HideInInspector]
    public Color LastColor;

    /// <summary>
    /// Set when the goals screen completes a mission. It switches the level box to the green
    /// level-up text.
    /// </summary>
    [HideInInspector]
    public bool LevelUPMsg;

    /// <summary>
    /// True until a run starts. It controls tap-to-play, the logo, quitting on Escape and whether
    /// the bottom-left button is Shop or Main Menu.
    /// </summary>
    [HideInInspector]
    public bool MainMenu = true;

    /// <summary>
    /// Toggled every half second by TapMsg so that TAP TO PLAY! blinks.
    /// </summary>
    [HideInInspector]
    public bool ShowTapMsg;

    /// <summary>
    /// Found in Awake with FindObjectOfType. Later code uses these references without null checks,
    /// so the scene must contain one of each.
    /// </summary>
    [HideInInspector]
    public AudioManager AudioScript;

    [HideInInspector]
    public MissionsManager Manager;

    /// <summary>
    /// Movement component of the chosen character. Update reassigns it every frame from the
    /// PlayerID key, so equipping a character in the shop switches it on the next frame.
    /// </summary>
    [HideInInspector]
    public PlayerMovement Controller;

    [HideInInspector]
    public LevelManager Level;
    
    /// <summary>
    /// Sets Size, the challenge state, the manager references and the active Player, all of which
    /// Update and OnGUI rely on from their first call.
    /// </summary>
    private void Awake () {
        PauseID = 0;

        //Check the last date, the day of the last game the player played
        if (PlayerPrefs.GetInt("ChallengeDateDay", -1) == -1) {
            // A missing stored date means a first launch, so today is recorded and the challenge
            // starts open.
            PlayerPrefs.SetInt("ChallengeDateDay", DateTime.Now.Day);
            PlayerPrefs.SetInt("ChallengeDateMonth", DateTime.Now.Month);
            PlayerPrefs.SetInt("ChallengeDateYear", DateTime.Now.Year);
            PlayerPrefs.SetInt("ChallengeON", 1);
        }
        else if (PlayerPrefs.GetInt("ChallengeDateDay", -1) != DateTime.Now.Day || 
                 PlayerPrefs.GetInt("ChallengeDateMonth", -1) != DateTime.Now.Month || 
                 PlayerPrefs.GetInt("ChallengeDateYear", -1) != DateTime.Now.Year) {
            // The day has changed since the last check, so today is stored and the streak is
            // decided. ChallengeON 1 means the day's challenge was left open. ChallengeON 0 means
            // it is waiting for a next date, and the challenge screen then shows Come back in.
            PlayerPrefs.SetInt("ChallengeDateDay", DateTime.Now.Day);
            PlayerPrefs.SetInt("ChallengeDateMonth", DateTime.Now.Month);
            PlayerPrefs.SetInt("ChallengeDateYear", DateTime.Now.Year);

            if(PlayerPrefs.GetInt("ChallengeON", 1) == 1)
            {
                // The previous day's challenge was still open, so the streak restarts at day 1
                // with no items found.
                PlayerPrefs.SetInt ("ChallengeDay", 1);
                PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                PlayerPrefs.SetInt("ChallengeItems", 0);
            }
            else if(PlayerPrefs.GetInt("ChallengeON", 1) == 0) {
                // The streak continues only when today is exactly the stored next date. Keys read
                // without a default return 0, so missing keys never match.
                if(PlayerPrefs.GetInt("ChallengeNextDateDay") == DateTime.Now.Day &&
                   PlayerPrefs.GetInt("ChallengeNextDateMonth") == DateTime.Now.Month &&
                   PlayerPrefs.GetInt("ChallengeNextDateYear") == DateTime.Now.Year)
                {
                    PlayerPrefs.SetInt ("ChallengeON", 1);
                    // Advances the streak. ChallengeDay keeps counting, while the reward day
                    // cycles 1 to 5 and back: 3 becomes 4, and 5 becomes 1.
                    PlayerPrefs.SetInt ("ChallengeDay", PlayerPrefs.GetInt ("ChallengeDay", 1) + 1);
                    if (PlayerPrefs.GetInt ("ChallengeRewardDay", 1) == 5) {
                        PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                    } else {
                        PlayerPrefs.SetInt ("ChallengeRewardDay", PlayerPrefs.GetInt ("ChallengeRewardDay", 1) + 1);
                    }
                    PlayerPrefs.SetInt("ChallengeItems", 0);
                }
                else {
                    // Any other day, earlier or later than the next date, resets the streak and
                    // reopens the challenge.
                    PlayerPrefs.SetInt ("ChallengeDay", 1);
                    PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                    PlayerPrefs.SetInt("ChallengeItems", 0);
                    PlayerPrefs.SetInt("ChallengeON", 1);
                }
            }
        }

        AudioScript = FindObjectOfType(typeof(AudioManager)) as AudioManager;
        Manager = FindObjectOfType(typeof(MissionsManager)) as MissionsManager;
        Level = FindObjectOfType(typeof(LevelManager)) as LevelManager;

        // PlayerID is read without a default, so an unset key selects character 0. Controller has
        // to be set here because the AutoPlay branch below drives it directly.
        Controller = Players[PlayerPrefs.GetInt("PlayerID")].Obj.GetComponent<PlayerMovement>();

        // Must be set before LoadPlayers and StartGame, which both use it to compute the start
        // position.
        Size = Screen.height / 6;

        // LoadPlayers sets Player through ActivatePlayer, and StartGame then moves that Player, so
        // these two calls must stay in this order.
        LoadPlayers();

        StartGame();

        // The menu opens on the main screen unless the review prompt below takes over.
        MenuID = 1;

        // After a game has been played, the menu opens on the review prompt until it is answered Yes.
        if (PlayerPrefs.GetInt("ReviewGame") != 1 && PlayerPrefs.GetInt("TotalGames", 0) > 0) {
            MenuID = 77;
        }

        // The Restart button sets this flag just before reloading the scene. A restart therefore
        // skips the menu and goes straight into the countdown. The flag is cleared so that a later
        // reload shows the menu again.
        if (PlayerPrefs.GetInt("AutoPlay") == 1) {
            Level.LoadCharacter();

            // Hides the head-start button one and a half units above the top so that Update can
            // slide it in, for example at -270 when Size is 180.
            HeadStartY = -Size * 1.5f;

            Controller.CountDown = CountDownTimer;

            if (AudioScript.CountDownSound) {
                PlaySound (AudioScript.CountDownSound);
            }

            MainMenu = false;
            MenuID = 0;

            PlayerPrefs.SetInt("AutoPlay", 0);

            // Switches the character to its in-game sprite and scale and enables its movement, the
            // same steps the tap-to-play branch in OnGUI takes.
            Controller.gameObject.GetComponent<SpriteRenderer>().sprite = Controller.GameSprite;
            Controller.transform.localScale = new Vector3(Controller.Scale,Controller.Scale, Controller.transform.localScale.z);
            Controller.enabled = true;
        }
    }

    /// <summary>
    /// Reads each character's owned state from PlayerPrefs, lines all the characters up at the same
    /// height and then activates the equipped one.
    /// </summary>
    private void LoadPlayers() {
        // Converts a screen point to world space with the main camera. The point's x is (width -
        // width/5)/5 and its y is half of what remains below a 2.5-unit band. For a 1080×1920
        // screen with Size 320, x = 864/5 = 172 and y = (1920 - 800)/2 = 560.
        Vector3 TempPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width - Screen.width/5)/5, (Screen.height - Size * 2.5f)/2, 0));

        // Only the y of that world point is used here. Each character is placed at world x 0 and
        // keeps its own z.
        Players[0].Obj.transform.position = new Vector3(0, TempPos.y, Players[0].Obj.transform.position.z);

        // The loop starts at 1, so the first character's Unlocked flag stays as set in the
        // inspector. Stored values other than 0 or 1 leave the flag unchanged.
        for(int i = 1;  i < Players.Length; i++) {
            if(PlayerPrefs.GetInt("PlayerUnlocked" + i, 0) == 0) {
                Players[i].Unlocked = false;
            }
            else if(PlayerPrefs.GetInt("PlayerUnlocked" + i, 0) == 1) {
                Players[i].Unlocked = true;
            }

            Players[i].Obj.transform.position = new Vector3(0, TempPos.y, Players[i].Obj.transform.position.z);
        }

        ActivatePlayer();
    }

    /// <summary>
    /// Selects the equipped character from the PlayerID key, defaulting to 0, and activates it. It
    /// deactivates nothing, so callers hide the shop preview before calling it.
    /// </summary>
    private void ActivatePlayer() {
        Player = Players[PlayerPrefs.GetInt("PlayerID", 0)].Obj;
        Player.active = true;
    }

    /// <summary>
    /// Places the active Player at the world start point, using both x and y, whereas LoadPlayers
    /// uses only y. It then starts the repeating TapMsg.
    /// </summary>
    private void StartGame() {
        Vector3 TempPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width - Screen.width/5)/5, (Screen.height - Size * 2.5f)/2, 0));

        Player.transform.position = new Vector3(TempPos.x, TempPos.y, Player.transform.position.z);

        // Calls TapMsg immediately and then every 0.5 seconds for as long as this component runs.
        InvokeRepeating("TapMsg", 0f, .5f);
    }

    /// <summary>
    /// Does nothing until PlayTimer is exactly 0, so the message stays hidden during the start
    /// delay. After that each call flips visibility, which gives a one-second blink cycle.
    /// </summary>
    private void TapMsg() {
        if(PlayTimer == 0) {
            ShowTapMsg = !ShowTapMsg;
        }
    }

    /// <summary>
    /// Per-frame housekeeping. Drawing and clicks are handled in OnGUI.
    /// </summary>
    void Update() {
        // Escape quits only from the main menu. During a run OnGUI treats Escape as pause.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (MainMenu) {
                Application.Quit ();
            }
        }

        if(PlayTimer > 0)
        {
            PlayTimer -= Time.deltaTime;
        }

        // Clamps to exactly 0 because TapMsg and the start check in OnGUI test PlayTimer == 0. For
        // example, 0.01 minus a 0.016 frame gives -0.006, which is set to 0.
        if (PlayTimer < 0) {
            PlayTimer = 0;
        }

        // Read from PlayerPrefs every frame, so a character bought or equipped in the shop becomes
        // the controller that OnGUI reads.
        Controller = Players[PlayerPrefs.GetInt("PlayerID")].Obj.GetComponent<PlayerMovement>();

        //Check the last date, the day of the last game the player played
        if (PlayerPrefs.GetInt("ChallengeDateDay", -1) != DateTime.Now.Day ||
            PlayerPrefs.GetInt("ChallengeDateMonth", -1) != DateTime.Now.Month ||
            PlayerPrefs.GetInt("ChallengeDateYear", -1) != DateTime.Now.Year) {
            // Applies the same day-rollover rules as Awake, so a session left open past midnight
            // still resets or advances the challenge. Once Awake has stored today's date, this
            // fires only when the day actually changes.
            PlayerPrefs.SetInt("ChallengeDateDay", DateTime.Now.Day);
            PlayerPrefs.SetInt("ChallengeDateMonth", DateTime.Now.Month);
            PlayerPrefs.SetInt("ChallengeDateYear", DateTime.Now.Year);

            if (PlayerPrefs.GetInt ("ChallengeON", 1) == 1) {
                PlayerPrefs.SetInt ("ChallengeDay", 1);
                PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                PlayerPrefs.SetInt ("ChallengeItems", 0);
            } else if (PlayerPrefs.GetInt ("ChallengeON", 1) == 0) {
                if (PlayerPrefs.GetInt ("ChallengeNextDateDay", 0) == DateTime.Now.Day &&
                    PlayerPrefs.GetInt ("ChallengeNextDateMonth", 0) == DateTime.Now.Month &&
                    PlayerPrefs.GetInt ("ChallengeNextDateYear", 0) == DateTime.Now.Year) {
                    PlayerPrefs.SetInt ("ChallengeON", 1);
                    PlayerPrefs.SetInt ("ChallengeDay", PlayerPrefs.GetInt ("ChallengeDay", 1) + 1);
                    if (PlayerPrefs.GetInt ("ChallengeRewardDay", 1) == 5) {
                        PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                    } else {
                        PlayerPrefs.SetInt ("ChallengeRewardDay", PlayerPrefs.GetInt ("ChallengeRewardDay", 1) + 1);
                    }
                    PlayerPrefs.SetInt ("ChallengeItems", 0);
                } else {
                    PlayerPrefs.SetInt ("ChallengeDay", 1);
                    PlayerPrefs.SetInt ("ChallengeRewardDay", 1);
                    PlayerPrefs.SetInt ("ChallengeItems", 0);
                    PlayerPrefs.SetInt ("ChallengeON", 1);
                }
            }
        }

        // Slides the head-start button down by Size/20 each frame until the offset reaches 0. With
        // Size 180 the step is 9 pixels, so -270 reaches 0 in 30 frames. Integer division makes
        // the step 0 when Size is below 20, and the button then never moves.
        if (HeadStartTimer > 0 && HeadStartY < 0) {
            HeadStartY += Size / 20;
            if (HeadStartY >= 0) {
                HeadStartY = 0;
            }
        }

        // Once HeadStartTimer is exactly 0 during a run, the offset moves back up by the same step
        // and is clamped at -10. OnGUI no longer draws the button at that point.
        if (HeadStartTimer == 0 && Controller.IsRunning) {
            HeadStartY -= Size / 20;
            if (HeadStartY <= -10) {
                HeadStartY = -10;
            }
        }

        //Scroll power-ups up and down
        if (MenuID == 5 && ShopID == 2) {
            // Drags count only when they are outside the rectangle below. The list moves by four
            // times the finger's vertical delta.
            foreach (Touch touch in Input.touches) {
                Rect Area = new Rect (0, Size * 3 + Size * .25f, Screen.width - Size * 1.25f, Size * 2);

                if (touch.phase == TouchPhase.Moved) {
                    if (!Area.Contains (touch.position)) {
                        ScrollPosition.y += touch.deltaPosition.y * 4;
                    }
                }
            }
        }

        //Show only the selected character when in the shop
        if (ShopID == 1 && MenuID == 5) {
            // Shows only the character being previewed, placed at world x 0, and hides all the
            // others. The previewed PlayerID can differ from the equipped one stored in
            // PlayerPrefs.
            for(int i = 0; i < Players.Length; i++) {
                if(i != PlayerID) {
                    Players[i].Obj.active = false;
                }

                else if(i == PlayerID) {
                    Players [i].Obj.active = true;
                    Players [i].Obj.transform.position = new Vector3 (0, Players [i].Obj.transform.position.y, Players [i].Obj.transform.position.z);
                }
            }
        }
        else {
            // Outside the characters tab, while the main menu is up, the character is not running
            // and TimesToRevive is 1, the active Player is moved to world x -30 every frame.
            if(!Controller.IsRunning && Controller.TimesToRevive == 1 && MainMenu) {
                Player.transform.position = new Vector3(-30f, Player.transform.position.y, Player.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Unity calls this once for each GUI event, several times per frame, so everything here is
    /// re-evaluated on every call. The panels below are independent if blocks keyed on MenuID,
    /// PauseID and controller flags, and several of them can draw in the same call.
    /// </summary>
    void OnGUI() {
        if(UseCustomSkin) {
            GUI.skin = ColoredGUISkin.actualSkin;
        }
        else {
            GUI.skin = Skin;
        }

        GUIContent Temp = new GUIContent();

        // Font sizes are reset from Size at the start of every call because later blocks change
        // them. With Size 180, buttons get 51 and labels get 72.
        MsgStyle.fontSize = Screen.width/5;
        MsgStyle.alignment = TextAnchor.MiddleCenter;

        GUI.skin.button.fontSize = Size * 2/7;
        GUI.skin.label.fontSize = Size * 2/5;

        GUI.skin.button.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        // Width of one bottom menu button, a third of four fifths of the screen. For example,
        // (1080 - 216)/3 = 288. Later blocks reassign space for their own layouts, which is why it
        // is recomputed here on every call.
        float space = (Screen.width - Screen.width/5)/3;

        // Read from the skin on every call, so restoring a label or button to LastColor always
        // returns it to the skin's own color.
        LastColor = GUI.skin.button.normal.textColor;

        GUI.skin.label.normal.textColor = LastColor;
        GUI.skin.box.normal.textColor = LastColor;

        // Panel area below the 1.5-unit top band, used by the review, goals and shop screens.
        Rect MenuBox = new Rect(0, Size * 1.5f, Screen.width, Screen.height - Size * 1.5f);

        // Default rectangles of the sound and music buttons. The main menu uses them to exclude
        // clicks before the buttons are moved for the pause layout.
        Rect SoundBtn = new Rect (0, 6, Size * .75f, Size * .75f);
        Rect MusicBtn = new Rect (Size * .75f, 6, Size * .75f, Size * .75f);

        if (MenuID == 77) {//Ask for review
            GUI.Box(MenuBox, string.Empty);
            GUI.Label(new Rect(0, Size * 2 + Size * .25f, Screen.width, Size), "Why not review the game?");

            // Two buttons, each 2 units wide, meet at the horizontal center, halfway down the
            // panel area.
            Rect LeftBtn = new Rect (Screen.width /2 - Size * 2, Size * 1.5f + (Screen.height - Size * 1.5f)/2, Size * 2, Size);
            Rect RightBtn = new Rect (Screen.width /2, Size * 1.5f + (Screen.height - Size * 1.5f)/2, Size * 2, Size);

            if (GUI.Button (RightBtn, "Yes!")) {
                // Once answered Yes, the prompt never returns, because Awake checks this key.
                PlayerPrefs.SetInt ("ReviewGame", 1);
                Application.OpenURL (game_link);
                MenuID = 1;

            }

            if (GUI.Button (LeftBtn, "Not yet")) {
                MenuID = 1;
            }
        }

        //Mission Message
        if (Controller.IsRunning && !Controller.IsPaused && !Controller.IsLoosing && !Controller.Lost) {
            // Uses smaller fonts for the mission box and restores the standard sizes right after.
            GUI.skin.button.fontSize = Size/4;
            GUI.skin.label.fontSize = Size/4;

            GUI.Box(new Rect(Size * 2, Controller.MissionY - 6, Screen.width - Size * 4, Size), string.Empty);
            GUI.Label(new Rect(Size * 2, Controller.MissionY - 6, Screen.width - Size * 4, Size), Controller.MissionMsg);

            GUI.skin.button.fontSize = Size * 2/7;
            GUI.skin.label.fontSize = Size * 2/5;
        }

        //Count Down
        if (Controller.CountDown > 0 && !MainMenu) {
            // Rounds to the nearest whole second. 0.3 rounds to 0 and shows Go!!, 2.6 shows 3, and
            // 3.7 rounds to 4 and shows nothing. The outer check keeps CountDown above 0, so Go!!
            // covers the last half second.
            if (Mathf.Round(Controller.CountDown).ToString() == "0") {
                GUI.Label(new Rect(Screen.width/2, Screen.height/2, 0, 0), "Go!!", MsgStyle);
            }
            else if(Mathf.Round(Controller.CountDown) <= 3) {
                GUI.Label(new Rect(Screen.width/2, Screen.height/2, 0, 0), Mathf.Round(Controller.CountDown).ToString(), MsgStyle);
            }
        }

        //In Game HeadStart
        if (HeadStartTimer > 0 && !Controller.IsPaused && !Controller.IsLoosing && !Controller.Lost && !MainMenu && !Level.HeadStart && Controller.TimesToRevive == 1) {
            GUIContent temp = new GUIContent();

            // Coin price after the controller's discount, for example 500 - 100 = 400. It is used
            // only when no free head start is stored.
            int TempPrice = 500 - Controller.HeadStartDiscount;

            // Free head starts take priority. While any remain, the button spends one of them
            // instead of coins.
            if (PlayerPrefs.GetInt ("FreeHeadStart", 0) > 0) {
                if (GUI.Button (new Rect (Screen.width / 2 - Size, 6 + HeadStartY, Size * 2, Size), HeadStartTexture)) {
                    // Counts toward the mission goal for using the head start.
                    PlayerPrefs.SetInt ("MissionUseHeadStart", PlayerPrefs.GetInt ("MissionUseHeadStart", 0) + 1);

                    Level.HeadStart = true;
                    // The boost lasts the upgraded HeadStartTime (6 by default, plus 1 per shop
                    // upgrade) plus the controller's bonus. The current speed is saved in
                    // PlayerSpeed and Speed.Change is turned off before the speed is set to
                    // BoostSpeed.
                    Level.PowerUPTime = PlayerPrefs.GetInt ("HeadStartTime", 6) + Controller.HeadStartBonus;
                    Level.PlayerSpeed = Level.Speed.CurrentValue;
                    Level.Speed.Change = false;
                    Level.Speed.CurrentValue = Level.BoostSpeed;
                    Level.LastSpeed = Level.BoostSpeed;

                    if (Controller.HeadStartFlame) {
                        Controller.HeadStartFlame.active = true;
                    }

                    PlayerPrefs.SetInt ("FreeHeadStart", PlayerPrefs.GetInt ("FreeHeadStart", 0) - 1);
                    PlaySound (AudioScript.PowerUPSound);
                }

                temp.text = "Free: " + PlayerPrefs.GetInt ("FreeHeadStart", 0);

                GUI.Label (new Rect (Screen.width / 2 - Size, Size + 12 + HeadStartY, Size * 2, Size / 2), temp);
            } 
            else if(PlayerPrefs.GetInt("Coins", 0) >= TempPrice) {
                if(GUI.Button(new Rect(Screen.width/2 - Size, 6 + HeadStartY, Size * 2, Size), HeadStartTexture)) {
                    PlayerPrefs.SetInt("MissionUseHeadStart", PlayerPrefs.GetInt("MissionUseHeadStart", 0) + 1);

                    Level.HeadStart = true;
                    Level.PowerUPTime = PlayerPrefs.GetInt("HeadStartTime", 6) + Controller.HeadStartBonus;
                    Level.PlayerSpeed = Level.Speed.CurrentValue;
                    Level.Speed.Change = false;
                    Level.Speed.CurrentValue = Level.BoostSpeed;
                    Level.LastSpeed = Level.BoostSpeed;

                    if(Controller.HeadStartFlame)
                    {
                        Controller.HeadStartFlame.active = true;
                    }

                    // Coins are charged after the boost is applied. Apart from this, the steps
                    // match the free branch.
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - TempPrice);
                    PlaySound(AudioScript.PowerUPSound);
                }

                temp.image = Coin;
                temp.text = TempPrice.ToString();

                GUI.Label(new Rect(Screen.width/2 - Size, Size + 12 + HeadStartY, Size * 2, Size/2), temp);
            }
        }

        //Pause button
        if (Controller.IsRunning && !Controller.IsLoosing && !Controller.Lost) {
            // Escape pauses the same way the button does. Resuming works only through the play
            // button.
            if (!Controller.IsPaused) {
                if (GUI.Button (new Rect (0, 6, Size * .75f, Size * .75f), PauseTexture) || Input.GetKeyDown (KeyCode.Escape)) {
                    Controller.IsPaused = true;
                    // PauseID 1 with MenuID 0 makes the main-menu block below draw the pause menu.
                    PauseID = 1;
                    if (AudioScript.ClickSound) {
                        PlaySound (AudioScript.ClickSound);
                    }
                }
            } else {
                if (GUI.Button (new Rect (0, 6, Size * .75f, Size * .75f), PlayTexture)) {
                    PauseID = 0;
                    Controller.IsPaused = false;
                }
            }
        }

        //Count Down to Revive
        if (Controller.IsLoosing) {
            // The revive offer is drawn for as long as the controller reports IsLoosing.
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            GUIContent tmp = new GUIContent();
            tmp.image = Coin;
            tmp.text = PlayerPrefs.GetInt("Coins", 0).ToString();
            GUI.Label(new Rect(0, Screen.height/2 + Size/2 + 6, Screen.width, Size/2), tmp);

            GUI.BeginGroup(new Rect(Screen.width/2 - Size * 1.25f, Screen.height/2 - Size, Screen.width, Size/2));
            // The bar shrinks with the countdown. Its width is LoosingCountDown/5 of 2.5 units, so
            // a value of 5 matches the Revive button's width and 2.5 fills half of it.
            GUI.DrawTexture(new Rect(0, 0, Controller.LoosingCountDown * Size * 2.5f/5, Size/2), ProgressBar, ScaleMode.StretchToFill);
            GUI.EndGroup();

            // The cost doubles with each revive because TimesToRevive is doubled below: at 1 it
            // costs 2500, then 5000, then 10000.
            int Price = Controller.TimesToRevive * 2500;

            // Without enough coins a Revive click does nothing and the countdown keeps running.
            // Skip is drawn through the else branch, that is, in every event where Revive was not
            // clicked.
            if (GUI.Button(new Rect(Screen.width/2 - Size * 1.25f, Screen.height/2 - Size/2 + 6, Size * 2.5f, Size), "Revive: " + Price.ToString())) {
                if (PlayerPrefs.GetInt("Coins",0) >= Price) {
                    Controller.Reviving = true;
                    (FindObjectOfType(typeof(image_slide)) as image_slide).still();
                    // Restores collision and visibility, removes the death object and the
                    // obstacles, and sets LastX WaveSpace ahead of the camera. The run then
                    // restarts through a fresh countdown with IsRunning false.
                    Controller.gameObject.collider2D.isTrigger = false;
                    Controller.gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    if (Controller.TempDeathObj) {
                        Destroy (Controller.TempDeathObj);
                    }

                    Level.LastX = Camera.main.transform.position.x + Level.WaveSpace;
                    Controller.DestroyObstacles ();
                    Controller.IsLoosing = false;
                    Controller.IsRunning = false;
                    Controller.CountDown = 3.2f; // 3 and The transition time between no collider to colliders
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - Price);
                    Controller.TimesToRevive = Controller.TimesToRevive * 2;
                }
            }
            else if (GUI.Button(new Rect(Screen.width/2 - Size * 1.25f, Screen.height - Size/2 - 6, Size * 2.5f, Size/2), "Skip")) {
                Controller.DestroyObstacles ();

                // Skip ends the run at once: it records a new high score, picks a sound, marks the
                // run lost, opens the results screen and saves PlayerPrefs.
                if (PlayerPrefs.GetInt ("HighScore", 0) < Controller.Score) {
                    PlayerPrefs.SetInt ("HighScore", Controller.Score);
                    Controller.NewHighScore = true;
                    Controller.AnnounceScore = true;
                }

                if (Controller.NewHighScore || Controller.LevelingUP || Controller.ChallengeFinished) {
                    if (AudioScript.HighScoreSound) {
                        PlaySound (AudioScript.HighScoreSound);
                    }
                } else {
                    PlaySound (AudioScript.ObstacleSound);
                }

                // LoosingCountDown is set below 0. MenuID 1 together with Lost true makes the
                // main-menu block show the results.
                Controller.LoosingCountDown = -1;
                Controller.IsLoosing = false;
                Controller.IsRunning = false;
                Controller.Lost = true;
                MenuID = 1;

                // The counter for scoring without collecting stars is cleared when the run is
                // given up.
                PlayerPrefs.SetInt ("MissionBlankScore", 0);
                PlayerPrefs.Save();
            }
        }

        //Main Menu
        if (MenuID == 1 || (PauseID == 1 && MenuID == 0)) {
            // This block serves three screens: the main menu before a run, the pause menu during a
            // run (PauseID 1 with MenuID 0) and the results after a loss. MainMenu separates the
            // first from the other two.
            if (MainMenu) {
                GUI.DrawTexture (new Rect (Size * .25f, Size * 1.5f, Screen.width - Size/2, (Screen.width - Size)/5.48f), Logo, ScaleMode.StretchToFill, true);
            }

            // Integer arithmetic: Size*3/4 with Size 180 gives 135.
            float MainMenuButtonsHeight = Size * 3 / 4;

            Rect TempMissionBtn = new Rect (Screen.width - space, Screen.height - MainMenuButtonsHeight, space, MainMenuButtonsHeight);
            Rect TempMainMenuBtn = new Rect (0, Screen.height - (MainMenuButtonsHeight), space, MainMenuButtonsHeight);

            // From a paused run, goals open through PauseID 2, so MenuID stays 0 and the run stays
            // paused. Otherwise MenuID 2 replaces the menu. Either way the Missions tab is
            // selected.
            if (GUI.Button(TempMissionBtn, "Goals")) {
                if(MenuID == 0) {
                    PauseID = 2;
                }
                else {
                    MenuID = 2;
                }
                PlaySound(AudioScript.ClickSound);
                MissionID = 1;
            }

            if (MainMenu) {
                if (GUI.Button (TempMainMenuBtn, "Shop")) {
                    MenuID = 5;
                    ShopID = 1;
                    // The character preview starts on the equipped character.
                    PlayerID = PlayerPrefs.GetInt ("PlayerID", 0);
                    PlaySound (AudioScript.ClickSound);
                }

                // A press anywhere on the main menu starts a run, except on Goals, Shop, sound or
                // music, which have their own buttons.
                bool ValidClick = true;

                if (TempMissionBtn.Contains (Event.current.mousePosition) || TempMainMenuBtn.Contains (Event.current.mousePosition) || SoundBtn.Contains (Event.current.mousePosition) || MusicBtn.Contains (Event.current.mousePosition)) {
                    ValidClick = false;
                }

                // GetMouseButtonDown stays true for the whole frame while OnGUI runs once per
                // event. MainMenu is cleared here, so the block runs only once per press.
                if (Input.GetMouseButtonDown (0) && PlayTimer == 0 && ValidClick) {
                    Level.LoadCharacter ();

                    Controller.CountDown = CountDownTimer;

                    if (AudioScript.CountDownSound) {
                        PlaySound (AudioScript.CountDownSound);
                    }

                    MainMenu = false;
                    MenuID = 0;
                    HeadStartY = -Size * 1.5f;

                    Controller.gameObject.GetComponent<SpriteRenderer> ().sprite = Controller.GameSprite;
                    Controller.transform.localScale = new Vector3 (Controller.Scale, Controller.Scale, Controller.transform.localScale.z);
                    Controller.enabled = true;
                }

                if (ShowTapMsg && PlayTimer == 0) {
                    GUI.Label (new Rect (0, Screen.height/2 + Size, Screen.width, MainMenuButtonsHeight), "TAP TO PLAY!");
                }
            } else {
                // Main Menu reloads the scene and discards the run. Restart does the same but
                // first sets AutoPlay, so Awake starts a new run immediately.
                if (GUI.Button (TempMainMenuBtn, "Main Menu")) {
                    Application.LoadLevel (Application.loadedLevel);
                }

                if (GUI.Button (new Rect (Screen.width/2 - space/2, Screen.height - MainMenuButtonsHeight, space, MainMenuButtonsHeight), "Restart")) {
                    PlayerPrefs.SetInt ("AutoPlay", 1);
                    Application.LoadLevel (Application.loadedLevel);
                }

                // Results summary after a loss. Lines stack from 2 units down, and TempY advances
                // by each line's height.
                if (Controller.Lost && MenuID == 1) {
                    GUI.skin.label.alignment = TextAnchor.MiddleCenter;

                    if (Controller.NewHighScore) {
                        GUI.skin.label.normal.textColor = Color.green;
                        GUI.Label(new Rect(0, Size, Screen.width, Size/2), Controller.Score.ToString());
                        GUI.skin.label.normal.textColor = LastColor;
                    }
                    else {
                        GUI.Label(new Rect(0, Size, Screen.width, Size/2), Controller.Score.ToString());
                    }

                    GUI.Label(new Rect(0, Size * 1.5f, Screen.width, Size/2), "coins: " + Controller.Coins.ToString());

                    int TempY = Size * 2;

                    // A level-up adds two half-unit lines plus a quarter-unit gap. For example,
                    // with Size 180, TempY moves from 360 to 585.
                    if(Controller.LevelUP) {
                        GUI.skin.label.normal.textColor = Color.green;
                        GUI.Label(new Rect(0, TempY, Screen.width, Size/2), "LEVEL UP: " + PlayerPrefs.GetInt("Level", 1));
                        TempY += Size/2;
                        Temp.image = Coin;
                        Temp.text = "+500";
                        GUI.Label (new Rect (0, TempY, Screen.width, Size / 2), Temp);
                        GUI.skin.label.normal.textColor = LastColor;
                        TempY += Size / 2 + Size/4;
                    }

                    if(Controller.ChallengeFinished) {
                        GUI.skin.label.normal.textColor = Color.green;
                        GUI.Label(new Rect(0, TempY, Screen.width, Size/2), "CHALLENGE COMPLETED: DAY " + PlayerPrefs.GetInt("ChallengeDay", 1));
                        TempY += Size/2;
                        GUI.Label(new Rect(0, TempY, Screen.width, Size/2), Controller.ChallengeMsg);
                        // Size/3*4 is integer arithmetic, so with Size 180 TempY advances 240
                        // pixels.
                        TempY += Size/3 * 4;
                        GUI.skin.label.normal.textColor = LastColor;
                    }
                }
            }
        }

        // Top-right header. On any menu screen it shows the best score with the level and the coin
        // total. During a run, once the countdown is over, it shows the live score and coins, the
        // coins in green with X2 while Double is active.
        if (MenuID != 0) {
            GUI.skin.label.alignment = TextAnchor.UpperRight;
            GUI.skin.button.alignment = TextAnchor.UpperRight;

            GUI.Label(new Rect(0, 0, Screen.width, Size/2), "Best Score: " + PlayerPrefs.GetInt("HighScore", 0) + " (" + PlayerPrefs.GetInt("Level", 1) + ")");

            Temp.text = PlayerPrefs.GetInt("Coins", 0).ToString();
            Temp.image = Coin;

            GUI.Label(new Rect(0, Size/2, Screen.width, Size/2 + 6), Temp);
        }
        else if (!Controller.Lost && Controller.IsRunning && Controller.CountDown == 0 ) {
            GUI.skin.label.alignment = TextAnchor.UpperRight;

            GUI.Label(new Rect(0, 0, Screen.width, Size), "Score: " + Controller.Score.ToString());

            if (Level.Double) {
                LastColor = GUI.skin.label.normal.textColor;
                GUI.skin.label.normal.textColor = Color.green;
                GUI.Label(new Rect(0, Size/2, Screen.width, Size), "Coins(X2): " + Controller.Coins.ToString());
                GUI.skin.label.normal.textColor = LastColor;
            }
            else {
                GUI.Label(new Rect(0, Size/2, Screen.width, Size), "Coins: " + Controller.Coins.ToString());
            }
        }

        GUI.skin.button.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        // Back appears when MenuID is neither 0 nor 1 (goals, shop or the review prompt) or when
        // PauseID is 2. The plain main menu and the pause menu have no Back.
        if ((MenuID != 1 && MenuID != 0) || (PauseID != 1 && PauseID != 0)) {
            Rect MoreGamesBtn;

            // When paused, the first slot holds the play button and the sound and music buttons
            // move one slot right, so Back moves from the third slot to the fourth.
            if (PauseID != 0) {
                MoreGamesBtn = new Rect (Size * .75f * 3, 6, Size * .75f, Size * .75f);
            } else {
                MoreGamesBtn = new Rect (Size * .75f * 2, 6, Size * .75f, Size * .75f);
            }

            if (GUI.Button (MoreGamesBtn, BackTexture)) {
                // From the paused goals screen, Back returns to the pause menu. Otherwise it
                // returns to the main menu. The shop preview is hidden before the equipped
                // character is reactivated, so if the two are the same character it ends up
                // active.
                if (MenuID == 0) {
                    PauseID = 1;
                }
                else {
                    MenuID = 1;
                    Players[PlayerID].Obj.active = false;
                    ActivatePlayer();
                    PlayerID = PlayerPrefs.GetInt("PlayerID", 0);
                    ShopID = 0;
                }
                PlaySound(AudioScript.ClickSound);
            }
        }

        // Sound and music toggles appear on every menu screen and while paused. They move one slot
        // right when paused, for the same reason as Back.
        if (MenuID != 0 || PauseID != 0) {
            if (PauseID != 0) {
                SoundBtn = new Rect (Size * .75f, 6, Size * .75f, Size * .75f);
            } else {
                SoundBtn = new Rect (0, 6, Size * .75f, Size * .75f);
            }

            Texture2D Sound;

            if (AudioScript.IsSoundON) {
                Sound = SoundON;
            } else {
                Sound = SoundOFF;
            }

            if (GUI.Button (SoundBtn, Sound)) {
                // The flag is flipped before PlaySound checks it, so turning sound on plays the
                // click and turning it off is silent.
                AudioScript.IsSoundON = !AudioScript.IsSoundON;
                PlaySound (AudioScript.ClickSound);
            }

            if (PauseID != 0) {
                MusicBtn = new Rect (Size * .75f * 2, 6, Size * .75f, Size * .75f);
            } else {
                MusicBtn = new Rect (Size * .75f, 6, Size * .75f, Size * .75f);
            }

            Texture2D Music;

            if (AudioScript.IsMusicON) {
                Music = MusicON;
            } else {
                Music = MusicOFF;
            }

            if (GUI.Button (MusicBtn, Music)) {
                AudioScript.IsMusicON = !AudioScript.IsMusicON;
                PlaySound (AudioScript.ClickSound);

                // The music state is applied right away by starting or stopping playback to match
                // the new flag.
                if (AudioScript.IsMusicON) {
                    AudioScript.PlayMusic ();
                } else {
                    AudioScript.StopMusic ();
                }
            }
        }

        //Missions (Goal) and Challenge
        if (MenuID == 2 || PauseID == 2) {
            GUI.skin.box.fontSize = Size * 2/5;
            GUI.skin.button.normal.textColor = LastColor;
            GUI.skin.button.fontSize = Size * 2/7;
            GUI.skin.label.fontSize = Size * 2/7;

            // Column width for the goal buttons: a quarter of the width minus one unit.
            space = (Screen.width - Size)/4;

            if(MissionID == 1) {
                if(LevelUPMsg) {
                    GUI.skin.box.normal.textColor = Color.green;
                    GUI.Box(MenuBox, "Level UP: " + PlayerPrefs.GetInt("Level", 1) + " (+500 stars)");
                    GUI.skin.box.normal.textColor = LastColor;
                }
                else {
                    GUI.Box(MenuBox, "Level: " + PlayerPrefs.GetInt("Level", 1));
                }

                // Goal rows start at 3.25 units and step down by 0.75 units. Exactly three goals
                // are read, so each mission needs at least three Goal entries.
                int TempY = Size * 3 + Size/4;
                // Stays true only if all three goals are unlocked when the loop ends.
                bool FoundUnlocked = true;

                for (int i = 0; i < 3; i++) {
                    if(Manager.Missions[Manager.MissionID].Goal[i].Unlocked) {
                        GUI.skin.label.normal.textColor = Color.green;
                        GUI.skin.button.normal.textColor = Color.green;

                        if (GUI.Button(new Rect(Screen.width - Size * .5f - space - Size * .5f, TempY + Size/4, space, Size/2), "Done")) {

                        }

                        GUI.skin.button.normal.textColor = LastColor;
                    }

                    else {
                        FoundUnlocked = false;
                        GUI.skin.label.normal.textColor = LastColor;
                        Temp.image = Coin;
                        Temp.text = "250";

                        // An unfinished goal can be bought outright for 250 coins. With fewer
                        // coins the click does nothing.
                        if (GUI.Button(new Rect(Screen.width - Size * .5f - space - Size * .5f, Size/4 + TempY, space, Size/2), Temp)) {
                            if (PlayerPrefs.GetInt("Coins", 0) >= 250) {
                                Manager.Missions[Manager.MissionID].Goal[i].Unlocked = true;

                                // For goals counted across games, the progress key is set to the
                                // target so that the counter reads complete. For example, a
                                // 5000-point total goal sets MissionTotalDistance to 5000.
                                if (Manager.Missions[Manager.MissionID].Goal[i].TotalDistance != 0) {
                                    PlayerPrefs.SetInt ("MissionTotalDistance", Manager.Missions [Manager.MissionID].Goal [i].TotalDistance);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].TotalCoins != 0) {
                                    PlayerPrefs.SetInt ("MissionTotalCoins", Manager.Missions [Manager.MissionID].Goal [i].TotalCoins);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs != 0) {
                                    PlayerPrefs.SetInt ("MissionTotalPowerUPs", Manager.Missions [Manager.MissionID].Goal [i].TotalPowerUPs);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].UseNitro != 0) {
                                    PlayerPrefs.SetInt ("MissionUseNitro", Manager.Missions [Manager.MissionID].Goal [i].UseNitro);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].UseShield != 0) {
                                    PlayerPrefs.SetInt ("MissionUseShield", Manager.Missions [Manager.MissionID].Goal [i].UseShield);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].UseMagnet != 0) {
                                    PlayerPrefs.SetInt ("MissionUseMagnet", Manager.Missions [Manager.MissionID].Goal [i].UseMagnet);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].UseDouble != 0) {
                                    PlayerPrefs.SetInt ("MissionUseDouble", Manager.Missions [Manager.MissionID].Goal [i].UseDouble);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart != 0) {
                                    PlayerPrefs.SetInt ("MissionUseHeadStart", Manager.Missions [Manager.MissionID].Goal [i].UseHeadStart);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].BlankScore != 0) {
                                    PlayerPrefs.SetInt ("MissionBlankScore", Manager.Missions [Manager.MissionID].Goal [i].BlankScore);
                                }

                                if (Manager.Missions[Manager.MissionID].Goal[i].PlayGames != 0) {
                                    PlayerPrefs.SetInt ("MissionPlayGames", Manager.Missions [Manager.MissionID].Goal [i].PlayGames);
                                }

                                // Per-goal flag keyed by the 1-based goal number and the mission
                                // id. Goal index 0 of mission 3 writes Mission1Goal3.
                                PlayerPrefs.SetInt("Mission" + (i+1) + "Goal" + Manager.MissionID, 1);
                                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - 250);

                                PlaySound(AudioScript.ClickSound);
                            }
                        }
                    }

                    // Each goal fills one kind of target field, and the nonzero field picks its
                    // text. Unfinished goals also show progress read from PlayerPrefs, while
                    // finished goals show only the task. All these labels share one rectangle per
                    // row.
                    if(!Manager.Missions[Manager.MissionID].Goal[i].Unlocked) {
                        if(Manager.Missions[Manager.MissionID].Goal[i].OneDistance != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score " + Manager.Missions[Manager.MissionID].Goal[i].OneDistance + " points in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalDistance != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance + " points: " + PlayerPrefs.GetInt("MissionTotalDistance", 0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].OneCoins != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Collect " + Manager.Missions[Manager.MissionID].Goal[i].OneCoins + " stars in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalCoins != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Collect a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins + " stars: " + PlayerPrefs.GetInt("MissionTotalCoins", 0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use " + Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs + " Power-UPs in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs + " Power-UPs: " + PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseNitro != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the nitro power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseNitro + " time(s): " + PlayerPrefs.GetInt("MissionUseNitro", 0).ToString() + "/" + Manager.Missions[Manager.MissionID].Goal[i].UseNitro);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseShield != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the shield power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseShield + " time(s): " + PlayerPrefs.GetInt("MissionUseShield", 0).ToString() + "/" + Manager.Missions[Manager.MissionID].Goal[i].UseShield);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseMagnet != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the magnet power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseMagnet + " time(s): " + PlayerPrefs.GetInt("MissionUseMagnet", 0).ToString() + "/" + Manager.Missions[Manager.MissionID].Goal[i].UseMagnet);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseDouble != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the double power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseDouble + " time(s): " + PlayerPrefs.GetInt("MissionUseDouble", 0).ToString() + "/" + Manager.Missions[Manager.MissionID].Goal[i].UseDouble);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the head start " + Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart + " time(s): " + PlayerPrefs.GetInt("MissionUseHeadStart", 0).ToString() + "/" + Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].BlankScore != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score " + Manager.Missions[Manager.MissionID].Goal[i].BlankScore + " points without collecting stars: " + PlayerPrefs.GetInt("MissionBlankScore", 0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].BlankScore);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].PlayGames != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Play a total of " + Manager.Missions[Manager.MissionID].Goal[i].PlayGames + " games: " + PlayerPrefs.GetInt("MissionPlayGames", 0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].PlayGames);
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].BeatScore != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Beat your own best score: " + PlayerPrefs.GetInt("HighScore", 0));
                        }
                    }
                    else if(Manager.Missions[Manager.MissionID].Goal[i].Unlocked) {
                        if(Manager.Missions[Manager.MissionID].Goal[i].OneDistance != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score " + Manager.Missions[Manager.MissionID].Goal[i].OneDistance + " points in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalDistance != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance + " points.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].OneCoins != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Collect " + Manager.Missions[Manager.MissionID].Goal[i].OneCoins + " stars in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalCoins != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Collect a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins + " stars.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use " + Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs + " Power-UPs in one game.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs + " Power-UPs.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseNitro != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the nitro power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseNitro + " time(s).");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseShield != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the shield power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseShield + " time(s).");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseMagnet != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the magnet power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseMagnet + " time(s).");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseDouble != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the double power-up " + Manager.Missions[Manager.MissionID].Goal[i].UseDouble + " time(s).");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Use the head start " + Manager.Missions[Manager.MissionID].Goal[i].UseHeadStart + " time(s).");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].BlankScore != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Score " + Manager.Missions[Manager.MissionID].Goal[i].BlankScore + " points without collecting stars.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].PlayGames != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Play a total of " + Manager.Missions[Manager.MissionID].Goal[i].PlayGames + " games.");
                        }
                        if(Manager.Missions[Manager.MissionID].Goal[i].BeatScore != 0) {
                            GUI.Label(new Rect(Size, TempY, Screen.width - Size - space - Size, Size), "Beat your own best score.");
                        }
                    }

                    TempY += Size * 3 / 4;
                }

                GUI.skin.label.normal.textColor = LastColor;
                GUI.skin.button.normal.textColor = LastColor;

                // This runs while the goals screen is being drawn. When all three goals of a
                // mission not yet unlocked are done, it is marked unlocked and the level goes up.
                if(FoundUnlocked && !Manager.Missions[Manager.MissionID].Unlocked) {
                    Manager.Missions[Manager.MissionID].Unlocked = true;
                    PlayerPrefs.SetInt ("MissionUnlocked" + Manager.MissionID, 1);
                    PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level", 1) + 1);
                    // Cumulative counters are cleared so that the next mission counts from zero.
                    PlayerPrefs.SetInt ("MissionTotalDistance", 0);
                    PlayerPrefs.SetInt ("MissionTotalCoins", 0);
                    PlayerPrefs.SetInt ("MissionTotalPowerUPs", 0);
                    PlayerPrefs.SetInt ("MissionUseNitro", 0);
                    PlayerPrefs.SetInt ("MissionUseHeadStart", 0);
                    PlayerPrefs.SetInt ("MissionUseShield", 0);
                    PlayerPrefs.SetInt ("MissionUseMagnet", 0);
                    PlayerPrefs.SetInt ("MissionUseDouble", 0);
                    PlayerPrefs.SetInt ("MissionBlankScore", 0);
                    PlayerPrefs.SetInt ("MissionPlayGames", 0);

                    // NextMission stops at the first match, so the lowest-index mission that is
                    // still locked becomes current. If every mission is unlocked,
                    // Manager.MissionID stays unchanged.
                    bool NextMission = false;

                    for(int i = 0; i < Manager.Missions.Length; i++) {
                        if(!Manager.Missions[i].Unlocked && !NextMission) {
                            Manager.MissionID = i;
                            NextMission = true;
                        }
                    }

                    // This grant matches the +500 named in the level-up text.
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                    LevelUPMsg = true;
                }
            }

            if(MissionID == 2) {
                GUI.Box(MenuBox, string.Empty);
                GUI.skin.label.normal.textColor = LastColor;

                string ItemsMsg = string.Empty;

                // The count label turns green once three or more daily items are found.
                if (PlayerPrefs.GetInt("ChallengeItems", 0) >= 3) {
                    GUI.skin.label.normal.textColor = Color.green;
                    ItemsMsg = " - All daily items found!";
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                    ItemsMsg = " - Collect daily items!";
                }
                    
                GUI.Label(new Rect(Size, Size * 3 + Size*.3f, (Screen.width - (Size * 2))/2, Size/2), "Day " + PlayerPrefs.GetInt("ChallengeDay", 1) + ": " + PlayerPrefs.GetInt("ChallengeItems", 0) + "/3" + ItemsMsg);
                GUI.skin.label.normal.textColor = LastColor;

                if(PlayerPrefs.GetInt("ChallengeItems", 0) == 0) {
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 1.5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 3, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                }

                if(PlayerPrefs.GetInt("ChallengeItems", 0) == 1) {
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 1.5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 3, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                }

                if(PlayerPrefs.GetInt("ChallengeItems", 0) == 2) {
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 1.5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 3, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                }

                if(PlayerPrefs.GetInt("ChallengeItems", 0) == 3) {
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 1.5f, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                    GUI.DrawTexture(new Rect((Screen.width - Size)/2 + Size * .5f + Size * 3, Size * 3 + Size *.1f, Size, Size), ItemTexture);
                }

                // Five reward slots share the width minus one unit.
                float ButtonWidth = (Screen.width - Size) / 5;

                GUIContent Reward = new GUIContent();
                Reward.image = Coin;

                if (GUI.Button(new Rect(Size * .5f, Size * 4, ButtonWidth, Size/2), Reward)) {

                }

                // Each day label is green once ChallengeRewardDay has reached it. For example,
                // reward day 3 colors Day 1 through Day 3.
                if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) >= 1) {
                    GUI.skin.label.normal.textColor = Color.green;
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                }

                GUI.Label(new Rect(Size * .5f, Size * 4 + Size/2, ButtonWidth, Size/2), "Day 1");

                Reward.image = Coin;
                Reward.text = "+";

                if (GUI.Button(new Rect(Size * .5f + ButtonWidth, Size * 4, ButtonWidth, Size/2), Reward)) {

                }

                if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) >= 2) {
                    GUI.skin.label.normal.textColor = Color.green;
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                }

                GUI.Label(new Rect(Size * .5f + ButtonWidth, Size * 4 + Size/2, ButtonWidth, Size/2), "Day 2");

                Reward.image = Coin;
                Reward.text = "++";

                if (GUI.Button(new Rect(Size * .5f + ButtonWidth * 2, Size * 4, ButtonWidth, Size/2), Reward)) {

                }

                if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) >= 3) {
                    GUI.skin.label.normal.textColor = Color.green;
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                }

                GUI.Label(new Rect(Size * .5f + ButtonWidth * 2, Size * 4 + Size/2, ButtonWidth, Size/2), "Day 3");

                Reward.image = Coin;
                Reward.text = "+++";

                if (GUI.Button(new Rect(Size * .5f + ButtonWidth * 3, Size * 4, ButtonWidth, Size/2), Reward)) {

                }

                if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) >= 4) {
                    GUI.skin.label.normal.textColor = Color.green;
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                }

                GUI.Label(new Rect(Size * .5f + ButtonWidth * 3, Size * 4 + Size/2, ButtonWidth, Size/2), "Day 4");

                Reward.image = HeadStartTexture;
                Reward.text = string.Empty;

                if (GUI.Button(new Rect(Size * .5f + ButtonWidth * 4, Size * 4, ButtonWidth, Size/2), Reward)) {

                }

                if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) >= 5) {
                    GUI.skin.label.normal.textColor = Color.green;
                }
                else {
                    GUI.skin.label.normal.textColor = LastColor;
                }

                GUI.Label(new Rect(Size * .5f + ButtonWidth * 4, Size * 4 + Size/2, ButtonWidth, Size/2), "Day 5");

                GUI.skin.label.normal.textColor = LastColor;

                // Time left until the end of the local day is computed as 23-h, 59-m, 59-s, so
                // 22:15:30 gives 01:44:29. Each part below 10 is zero-padded to two digits.
                int h = 23 - System.DateTime.Now.Hour;
                int m = 59 - System.DateTime.Now.Minute;
                int s = 59 - System.DateTime.Now.Second;

                string hours = h.ToString();
                string minutes = m.ToString();
                string seconds = s.ToString();

                if (h < 10) {
                    hours = "0" + h.ToString();
                }

                if (m < 10) {
                    minutes = "0" + m.ToString();
                }

                if (s < 10) {
                    seconds = "0" + s.ToString();
                }

                // ChallengeON 0 means the challenge is waiting for the next date and 1 means it is
                // open. Any other value shows no line.
                if (PlayerPrefs.GetInt ("ChallengeON", 1) == 0) {
                    GUI.Label (new Rect (Size, Size * 4 + Size * .75f, Screen.width - Size * 2, Size * 1.25f), "Come back in: " + hours + ":" + minutes + ":" + seconds + " for the next challenge.");
                } else if (PlayerPrefs.GetInt ("ChallengeON", 1) == 1) {
                    GUI.Label (new Rect (Size, Size * 4 + Size * .75f, Screen.width - Size * 2, Size * 1.25f), "Challenge ends in: " + hours + ":" + minutes + ":" + seconds);
                }
            }

            // Restores the tab width after the goal layout above changed space.
            space = (Screen.width - Size)/3;

            GUI.skin.label.fontSize = Size/4;
            GUI.skin.button.fontSize = Size * 2/7;
            GUI.skin.box.fontSize = Size * 2/5;

            if(MissionID == 1) {
                // The selected tab's text is green, and both tabs share the same row.
                GUI.skin.button.normal.textColor = Color.green;
            }
            else {
                GUI.skin.button.normal.textColor = LastColor;
            }

            if(GUI.Button(new Rect(Size * .5f, Size * 2 + Size * .25f, space * 1.5f, Size), "Missions")) {
                MissionID = 1;
                PlaySound(AudioScript.ClickSound);
            }

            if(MissionID == 2) {
                GUI.skin.button.normal.textColor = Color.green;
            }
            else {
                GUI.skin.button.normal.textColor = LastColor;
            }

            if(GUI.Button(new Rect(Size * .5f + space * 1.5f, Size * 2 + Size * .25f, space * 1.5f, Size), "Challenge")) {
                MissionID = 2;
                PlaySound(AudioScript.ClickSound);
            }

            GUI.skin.button.normal.textColor = LastColor;
            GUI.skin.button.fontSize = Size * 2/7;
        }
        
        //Shop (Store)
        if (MenuID == 5) {
            // The shop uses quarter-width columns, so each tab button is two columns wide.
            space = (Screen.width - Size)/4;

            Rect CharacterButton = new Rect (Size * .5f, Size * 2 + Size * .25f, space * 2, Size);
            Rect PowerUpButton = new Rect (Size * .5f + space * 2, Size * 2 + Size * .25f, space * 2, Size);

            GUI.Box(MenuBox, string.Empty);
            GUI.skin.label.fontSize = Size/4;
            GUI.skin.button.fontSize = Size * 2/7;

            if (ShopID == 1) {
                GUI.skin.button.normal.textColor = Color.green;
            } else {
                GUI.skin.button.normal.textColor = LastColor;
            }

            if (GUI.Button (CharacterButton, "Characters")) {
                ShopID = 1;
                PlaySound (AudioScript.ClickSound);
            }

            if (ShopID == 2) {
                GUI.skin.button.normal.textColor = Color.green;
            } else {
                GUI.skin.button.normal.textColor = LastColor;
            }

            if(GUI.Button (PowerUpButton, "Power-UPs")) {
                // Leaving the characters tab hides the preview and restores the equipped
                // character, the same steps Back takes.
                Players[PlayerID].Obj.active = false;
                ActivatePlayer();
                PlayerID = PlayerPrefs.GetInt("PlayerID", 0);
                ShopID = 2;
                PlaySound (AudioScript.ClickSound);

            }

            GUI.skin.button.normal.textColor = LastColor;

            if (ShopID == 2) {
                // The viewport is 2 units tall while the content is 5 units, one row per power-up,
                // so the lower rows are reached by scrolling.
                ScrollPosition = GUI.BeginScrollView (new Rect (0, Size * 3 + Size * .25f, Screen.width - Size, Size * 2), ScrollPosition, new Rect (0, 0, 0, Size * 5));

                GUI.DrawTexture(new Rect(Size * .75f, 0, Size, Size), Nitro, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(Size * .75f + Size, 0, Screen.width - Size - space - Size * 2, Size), "Nitro (" + PlayerPrefs.GetInt("NitroLevel", 1) + "/" + PowerUPMaxLevel + "): Boost your distance for " + PlayerPrefs.GetInt("NitroTime",6) + " seconds.");

                int TempPrice;

                // Each power-up row follows the same pattern. Below PowerUPMaxLevel it shows a
                // price of level × PowerUPPrice. A paid upgrade adds one level and one second to
                // that power-up's time key, so level 1 with 6 s becomes level 2 with 7 s for 1000
                // coins.
                if (PlayerPrefs.GetInt ("NitroLevel", 1) < PowerUPMaxLevel) {
                    TempPrice = PlayerPrefs.GetInt ("NitroLevel", 1) * PowerUPPrice;
                    Temp.image = Coin;
                    Temp.text = TempPrice.ToString ();
                    
                    if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size/4, space, Size/2), Temp)) {
                        if (PlayerPrefs.GetInt ("Coins", 0) >= TempPrice) {
                            PlayerPrefs.SetInt ("NitroLevel", PlayerPrefs.GetInt ("NitroLevel", 1) + 1);
                            PlayerPrefs.SetInt ("NitroTime", PlayerPrefs.GetInt ("NitroTime", 6) + 1);
                            PlaySound (AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - TempPrice);
                        } else {
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size/4, space, Size/2), "<color=lime>Full!</color>")){}
                
                GUI.DrawTexture(new Rect(Size * .75f, Size, Size, Size), Shield, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(Size * .75f + Size, Size, Screen.width - Size - space - Size * 2, Size), "Shield (" + PlayerPrefs.GetInt("ShieldLevel", 1) + "/" + PowerUPMaxLevel + "): Protects you from one hit for " + PlayerPrefs.GetInt("ShieldTime",6) + " seconds.");

                if(PlayerPrefs.GetInt("ShieldLevel", 1) < PowerUPMaxLevel) {
                    TempPrice = PlayerPrefs.GetInt("ShieldLevel", 1) * PowerUPPrice;

                    Temp.image = Coin;
                    Temp.text = TempPrice.ToString();

                    if(GUI.Button(new Rect(Screen.width - Size * .5f - space - Size * .75f, Size + Size/4, space, Size/2), Temp)) {
                        if(PlayerPrefs.GetInt("Coins", 0) >= TempPrice) {
                            PlayerPrefs.SetInt("ShieldLevel", PlayerPrefs.GetInt("ShieldLevel", 1) + 1);
                            PlayerPrefs.SetInt("ShieldTime", PlayerPrefs.GetInt("ShieldTime", 6) + 1);
                            PlaySound(AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - TempPrice);
                        }
                        else { 
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size + Size/4, space, Size/2), "<color=lime>Full!</color>")){}
                
                GUI.DrawTexture (new Rect (Size * .75f, Size * 2, Size, Size), Double, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(Size * .75f + Size, Size * 2, Screen.width - Size - space - Size * 2, Size), "Double (" + PlayerPrefs.GetInt("DoubleLevel", 1) + "/" + PowerUPMaxLevel + "): Doubles your stars for " + PlayerPrefs.GetInt("DoubleTime",6) + " seconds.");

                if(PlayerPrefs.GetInt("DoubleLevel", 1) < PowerUPMaxLevel) {
                    TempPrice = PlayerPrefs.GetInt("DoubleLevel", 1) * PowerUPPrice;

                    Temp.image = Coin;
                    Temp.text = TempPrice.ToString();

                    if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 2 + Size/4, space, Size/2), Temp)) {
                        if (PlayerPrefs.GetInt ("Coins", 0) >= TempPrice) {
                            PlayerPrefs.SetInt ("DoubleLevel", PlayerPrefs.GetInt ("DoubleLevel", 1) + 1);
                            PlayerPrefs.SetInt ("DoubleTime", PlayerPrefs.GetInt ("DoubleTime", 6) + 1);
                            PlaySound (AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - TempPrice);
                        } else {
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 2 + Size/4, space, Size/2), "<color=lime>Full!</color>")){}
                
                GUI.DrawTexture(new Rect(Size * .75f, Size * 3, Size, Size), Magnet, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(Size * .75f + Size, Size * 3, Screen.width - Size - space - Size * 2, Size), "Magnet (" + PlayerPrefs.GetInt("MagnetLevel", 1) + "/" + PowerUPMaxLevel + "): Let the stars come to you for " + PlayerPrefs.GetInt("MagnetTime",6) + " seconds.");

                if (PlayerPrefs.GetInt("MagnetLevel", 1) < PowerUPMaxLevel) {
                    TempPrice = PlayerPrefs.GetInt("MagnetLevel", 1) * PowerUPPrice;

                    Temp.image = Coin;
                    Temp.text = TempPrice.ToString();

                    if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 3 + Size/4, space, Size/2), Temp)) {
                        if (PlayerPrefs.GetInt ("Coins", 0) >= TempPrice) {
                            PlayerPrefs.SetInt ("MagnetLevel", PlayerPrefs.GetInt ("MagnetLevel", 1) + 1);
                            PlayerPrefs.SetInt ("MagnetTime", PlayerPrefs.GetInt ("MagnetTime", 6) + 1);
                            PlaySound (AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - TempPrice);
                        } else {
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 3 + Size/4, space, Size/2), "<color=lime>Full!</color>")){}
                
                GUI.DrawTexture(new Rect(Size * .75f, Size * 4, Size, Size), HeadStartTexture, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(Size * .75f + Size, Size * 4, Screen.width - Size - space - Size * 2, Size), "Head Start: (" + PlayerPrefs.GetInt("HeadStartLevel", 1) + "/" + PowerUPMaxLevel + "): Boosts your starting speed for " + PlayerPrefs.GetInt("HeadStartTime",6) + " seconds.");

                // The HeadStartTime bought here is the duration the in-run head-start button uses
                // for its boost.
                if (PlayerPrefs.GetInt("HeadStartLevel", 1) < PowerUPMaxLevel) {
                    TempPrice = PlayerPrefs.GetInt("HeadStartLevel", 1) * PowerUPPrice;

                    Temp.image = Coin;
                    Temp.text = TempPrice.ToString();

                    if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 4 + Size/4, space, Size/2), Temp)) {
                        if (PlayerPrefs.GetInt ("Coins", 0) >= TempPrice) {
                            PlayerPrefs.SetInt ("HeadStartLevel", PlayerPrefs.GetInt ("HeadStartLevel", 1) + 1);
                            PlayerPrefs.SetInt ("HeadStartTime", PlayerPrefs.GetInt ("HeadStartTime", 6) + 1);
                            PlaySound (AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - TempPrice);
                        } else {
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (GUI.Button (new Rect (Screen.width - Size * .5f - space - Size * .75f, Size * 4 + Size/4, space, Size/2), "<color=lime>Full!</color>")) {}

                GUI.EndScrollView();
            }

            if (ShopID == 1) {
                // The arrows, description and buy/equip button sit around the previewed character,
                // which Update keeps centered and alone while this tab is open.
                Rect LeftArrowBtn = new Rect (Size * .5f, Size * 1.5f + (Screen.height - Size * 1.5f)/2, space * .75f, Size);
                Rect RightArrowBtn = new Rect (Size * .5f + space * 3.25f, Size * 1.5f + (Screen.height - Size * 1.5f)/2, space * .75f, Size);
                Rect BuyEquipBtn = new Rect (Screen.width - space * 1.25f - Size * .25f, Size * 2.75f + (Screen.height - Size * 1.5f)/2, space * .75f + Size * .25f, Size * .5f);
                Rect DescriptionBox = new Rect (Size * .5f, Size * 2.75f + (Screen.height - Size * 1.5f)/2, Screen.width - space * 1.25f - Size, Size/2);

                GUI.Label (DescriptionBox, Players [PlayerID].Description);

                if (GUI.Button (LeftArrowBtn, LeftArrow)) {
                    // The preview index stops at both ends with an error sound instead of wrapping
                    // around.
                    if (PlayerID > 0) {
                        PlayerID--;
                        PlaySound (AudioScript.ClickSound);
                    }
                    else {
                        PlaySound (AudioScript.ErrorSound);
                    }
                }

                if (GUI.Button (RightArrowBtn, RightArrow)) {
                    if (PlayerID < Players.Length - 1) {
                        PlayerID++;
                        PlaySound (AudioScript.ClickSound);
                    }
                    else {
                        PlaySound (AudioScript.ErrorSound);
                    }
                }

                Temp.image = Coin;
                Temp.text = Players[PlayerID].Price.ToString();

                // Three states: a locked character shows its price, the equipped one shows
                // Equipped, and any other owned character can be equipped for free.
                if (!Players [PlayerID].Unlocked) {
                    if (GUI.Button (BuyEquipBtn, Temp)) {
                        if (PlayerPrefs.GetInt ("Coins", 0) >= Players [PlayerID].Price) {
                            Players [PlayerID].Unlocked = true;
                            PlayerPrefs.SetInt ("PlayerUnlocked" + PlayerID, 1);
                            // Buying also equips the character, so Update switches Controller to
                            // it on the next frame.
                            PlayerPrefs.SetInt ("PlayerID", PlayerID);
                            PlaySound (AudioScript.UpgradeSound);
                            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - Players [PlayerID].Price);
                        } else {
                            PlaySound(AudioScript.ErrorSound);
                        }
                    }
                } else if (PlayerID == PlayerPrefs.GetInt ("PlayerID", 0)) {
                    if (GUI.Button (BuyEquipBtn, "<color=lime>Equipped</color>")){}
                } else {
                    if (GUI.Button (BuyEquipBtn, "Equip")) {
                        PlayerPrefs.SetInt ("PlayerID", PlayerID);
                        PlaySound (AudioScript.UpgradeSound);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Single path for sound effects. Nothing plays while sound is off, and PlayOneShot lets clicks
    /// overlap instead of cutting each other off.
    /// </summary>
    private void PlaySound(AudioClip Sound) {
        if(AudioScript.IsSoundON) {
            AudioScript.audio.PlayOneShot(Sound);
        }
    }
}
