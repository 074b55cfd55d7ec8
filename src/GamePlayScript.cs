/*
 * Runs one driving level: it loads sounds and data, picks the starting truck, plays the intro
 * label animation, then hands control to the player and scores the result when the run ends. Start
 * sets up timers, dialogs and event handlers, then tweens the label in; the tween's callback f1
 * tweens it out and resumes play, and f1's tween callback f2 starts the clock and the truck.
 * Update watches the count of "parked" objects to bring in a second truck, and raycasts taps
 * against world-space panel buttons. SetGameOverWithCrash ends the run as a crash, a finish or a
 * time-out and writes cash, stars, best time and unlock progress to PlayerPrefs. The pause,
 * restart and exit dialogs are drawn in OnGUI and change state only through the click handlers
 * wired up in Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class GamePlayScript : MonoBehaviour
{
    public GameGUI gameGUI;
    /// <summary>
    /// Set after the first crash sound so a repeated crash call does not play it again.
    /// </summary>
    private bool crashPlayed = false;
    private GameTimer gameTimer;
    private GameObject prefab_timer;
    private GameObject prefab_game_timer;
    /// <summary>
    /// Becomes true once Update has switched control to the second truck, so that switch happens
    /// only once.
    /// </summary>
    private bool activeTruck = false;
    private GUISkin skin_font;
    /// <summary>
    /// These statics belong to the class and outlive scene reloads, so Start and ResetGame clear
    /// them each time a level loads.
    /// </summary>
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool isCrashed;
    /// <summary>
    /// Not reset here; when scoring a completed level past the fifth, life picks the entry of the
    /// life bonus table.
    /// </summary>
    public static int life = 5;
    private GameObject selectedCar;
    private GameObject[] cars;
    /// <summary>
    /// Index 1 is hidden in Start and turned on by Update once exactly one object is tagged
    /// "parked".
    /// </summary>
    public GameObject[] Carz;
    private ArrayList cars_array;
    private int totalcash;
    private int totalcoins;
    private int highscore;
    private int level;
    private bool isGameStarted;
    private GamePauseDialog pauseDialog;
    private GameOverDialog gameOverDialog;
    private ConfirmationExitDialog exitDialog;
    private ConfirmationRestartDialog restartDialog;
    private Texture2D bg_transparent;
    public GameObject GameOverDialogue;
    public Sprite timeup;
    public Sprite crashed;
    public Sprite Completed;
    public GameObject Cashshow;
    public GameObject Timeshow;
    public GameObject Mainmenu;
    public GameObject Restart;
    public GameObject Next;
    public Camera hcamera;
    private RaycastHit hit;

    [HideInInspector]
    public static bool StopSteer;
    public GameObject leaderBoard;
    public GameObject submitScore;
    private SmoothFollow smoothFollowScript;
    public GameObject truck;
    private GameObject[] parkedCars;
    private AudioClip sound_ignition;
    private AudioClip sound_win;
    private AudioClip sound_fail;
    private AudioClip sound_star;
    private AudioClip sound_touch;
    private AudioClip sound_crash;
    private AudioClip sound_coinMixer;
    /// <summary>
    /// Points earned by the last finished run, before the times-ten scaling used for cash.
    /// </summary>
    private int formula;
    /// <summary>
    /// The three per-level tables hold 20 entries, indexed by scene index minus 4, so they cover
    /// scenes 4 to 23.
    /// </summary>
    private int[] Level_BestTime;
    private int[] Level_WorstTime;
    private int[] CoinDelay_Array;
    private Texture2D levelName;
    private GameObject coin;
    private GameObject label;
    public static bool gameCompleted = false;
    private int showUnlockDialog = 0;
    private bool showHintDialog = false;

    /*
     * initialize all parameters of game and game timer
     */
    private void ResetGame()
    {
        // Returns the run to its not-started state; isGameStarted stays false until f2 runs at the
        // end of the intro.
        isGameOver = false;
        isGamePaused = false;
        isCrashed = false;
        totalcash = PlayerPrefs.GetInt("cash", 0);
        totalcoins = 0;
        // Needs gameTimer to exist already, which is why Start calls this only after
        // CreateGameTimer.
        gameTimer.Resume();
        isGameStarted = false;
    }

    /*
     * initialize all object and values
    */
    private void Start()
    {
        activeTruck = false;
        gameCompleted = false;
        // Level scenes begin at scene index 4, so level - 4 is the table index and level - 3 is
        // the shown level number.
        level = Application.loadedLevel;
        smoothFollowScript = (SmoothFollow)gameObject.GetComponent("SmoothFollow");
        Carz[1].SetActive(false);
        label = GameObject.Find("Label");
        GUITexture texture = (GUITexture)label.GetComponent(typeof(GUITexture));
        // Scene 4 loads "Names/l1", scene 5 loads "Names/l2", and so on.
        texture.texture = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
        // For scene 4 (index 0) the best time is 15 and the worst 30; SetGameOverWithCrash turns
        // these into star thresholds.
        Level_BestTime = new int[] { 15, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 30, 30, 30, 120, 60, 30, 50, 50, 55, 35, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        levelName = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
        String carname = "Truck1";
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 2000f);
        cars = GameObject.FindGameObjectsWithTag("Trucks");
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));
        // The AudioSource added here is the one used by every PlayOneShot call in this class.
        gameObject.AddComponent(typeof(AudioSource));
        GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        PlayerPrefs.SetInt("car1", 1);

        // A template object carrying a Timer component; CreateTimer clones it.
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");
        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        // The running game clock is a clone of the template, made with a duration of 500.
        gameTimer = CreateGameTimer(500);
        // The templates are turned off after cloning so only the clone's timer runs.
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);

        //select car
        foreach (GameObject car in cars)
        {
            if (car.name == carname)
            {
                car.SetActive(true);
                selectedCar = car;
            }
            else
            {
                car.SetActive(false);
            }
        }

        // The camera follow script is attached to this object and tracks the starting truck.
        smoothFollowScript.SetTarget(GameObject.Find("Truck1").transform);
        gameGUI = new GameGUI();
        // Each dialog raises events that route back to the handlers below; the dialogs hold no
        // game state themselves.
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));

        /*
         * initialize skin for dialog buttons
         */
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));

        // Placed after the timer and dialogs exist, since ResetGame resumes gameTimer.
        ResetGame();
        gameObject.tag = "GamePlay";

        // Starts the intro chain: this tween calls f1 when it ends, f1's tween calls f2, and only
        // f2 starts the clock.
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f),
                "easetype", "easeInOutBack",
                "loopType", "none",
                "oncomplete", "f1",
                "oncompletetarget", gameObject)
        );

        // Font size scales with screen height through Utils.getY; OnGUI later resets it from
        // Utils.getX.
        skin_font.label.fontSize = (int)Utils.getY(20);
    }

    public void f1()
    {
        // Slides the level label off screen after a 2 second hold; when it finishes, f2 starts the
        // run.
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX( 2f),
                "easetype", "easeInOutBack",
                "delay", 2f,
                "oncomplete", "f2",
                "oncompletetarget", gameObject)
        );
        // The ignition sound and resume happen now, while the label is still showing, so the truck
        // can sit running before the clock starts.
        audio.PlayOneShot(sound_ignition);
        Rotation.stopsteer = true;
        this.ResumeGame();
    }

    private void f2()
    {
        // From here the pause button works and the elapsed time counts toward the score.
        gameTimer.StartTime();
        isGameStarted = true;
        GameObject.Find("Truck1").GetComponent<CarController>().SendMessage("isGameStarted", true);
    }

    /*
   * 
   * In this message we keep track of the amount of collected coins
   */

    private void Coin_Tick(int coins)
    {
        // Stores the total count it is given rather than adding to it; any count of at least one
        // earns a box on a completed level.
        totalcoins = coins;
    }

    /*
   * 
   * plays the star sound
   */

    private void Audio_Star()
    {
        audio.PlayOneShot(sound_star);
    }

    /*
   * 
   * Loads the next level
   */

    private void Button_Next_OnClick()
    {
        Play_ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            // The interstitial is shown only on Android; the next scene loads right away on every
            // platform.
            AdMob.showInterstitial();
        }
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /*
   * 
   * restarts the current level
   */

    private void Button_Restart_OnClick()
    {
        Play_ButtonClickSound();
        // After game over the level reloads at once; during play the restart must be confirmed in
        // its own dialog, which replaces the pause dialog.
        if (isGameOver)
        {
            gameTimer.Pause();
            if(Application.platform == RuntimePlatform.Android)
            {
                AdMob.showInterstitial();
            }
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            restartDialog.Show();
            pauseDialog.Hide();
        }
    }

    private void Restart_Button_Yes_OnClick()
    {
        // Pausing sets timeScale to 0 and the value is global, so it is restored to 1 before
        // loading or the new scene would start frozen.
        Time.timeScale = 1f;
        Rotation.stopsteer = true;
        Play_ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            LeadBoltWrapper.LoadInterstitial();
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    private void Restart_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        restartDialog.Hide();
        pauseDialog.Show();
    }

    /*
   * 
   * back to the main screen
   */

    private void Button_MainMenu_OnClick()
    {
        Play_ButtonClickSound();
        if (isGameOver)
        {
            // Counts main menu returns for the rate prompt; a stored -1 stops the count from
            // rising.
            if (PlayerPrefs.GetInt("rateus", 0) != -1)
            {
                PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
            }
            // Sets ad_flag to 2 and saves before loading scene 0.
            PlayerPrefs.SetInt("ad_flag", 2);
            PlayerPrefs.Save();
            Application.LoadLevel(0);
        }
        else
        {
            exitDialog.Show();
            pauseDialog.Hide();
        }
    }

    /*
   * 
   * resumes game
   */

    private void Button_Resume_OnClick()
    {
        Play_ButtonClickSound();
        Rotation.stopsteer = true;
        pauseDialog.Hide();
        // ResumeGame also restores timeScale and releases the trucks paused by PauseGame.
        isGamePaused = false;
        ResumeGame();
    }

    /*
   * 
   * pause the game and show the game menu
   */

    private void MainMenu_Button_Pause_OnClick()
    {
        // Pausing is ignored during the intro animation, before f2 has started the game, and once
        // the game-over panel shows.
        if (isGameStarted && !GameOverDialogue.activeSelf)
        {
            // Pausing turns steering off, stops the timer and trucks, then freezes time.
            Rotation.stopsteer = false;
            Play_ButtonClickSound();
            pauseDialog.Show();
            isGamePaused = false;
            PauseGame();
            // Done after PauseGame, so the dialog shows over a frozen scene; Button_Resume_OnClick
            // undoes it through ResumeGame.
            Time.timeScale = 0;
        }
    }

    private void Exit_Button_Yes_OnClick()
    {
        Time.timeScale = 1f;
        Play_ButtonClickSound();
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }
        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();

        Application.LoadLevel(0);
    }

    private void Exit_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        exitDialog.Hide();
        pauseDialog.Show();
    }

    /*
   * 
   * pause everything
   */

    private void PauseGame()
    {
        gameTimer.Pause();
        StopGameObjects(true);
    }

    /*
   * 
   * resume everything
   */

    private void ResumeGame()
    {
        // Resets timeScale first because the pause path set it to 0.
        Time.timeScale = 1;
        gameTimer.Resume();
        StopGameObjects(false);
    }

    private void StopGameObjects(bool stop)
    {
        // Holds the active truck while paused or over, and frees it on resume.
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("Trucks"))
        {
            // Only objects tagged "Trucks" are reached, which is why Update tags the second truck
            // before it drives.
            car.GetComponent<CarController>().Pause(stop);
        }
    }

    private void RateUs_Button_Sure_OnClick()
    {
        Play_ButtonClickSound();
    }

    private void Button_Continue_OnClick()
    {
        Play_ButtonClickSound();
    }

    private IEnumerator wait()
    {
        // The crash panel appears 0.2 seconds (scaled time) after the crash, while the camera
        // shake runs.
        yield return new WaitForSeconds(0.2f);
        Cashshow.SetActive(true);
        GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
        GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
        // Child 2 is moved into the slot used when child 1 stays hidden, as also done for the last
        // level and time-up.
        GameOverDialogue.transform.GetChild(2).localPosition = new Vector3(1.1f, -1.163354f, -0.01385f);
        GameOverDialogue.GetComponent<SpriteRenderer>().sprite = crashed;
        Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Score").ToString();
        Timeshow.SetActive(true);
        Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
    }

    /// <summary>
    /// val 1 means a crash, 2 a finished level and 3 a time-up; any other value still shows the
    /// panel, records the time and computes formula, but shows no ad and picks no sprite.
    /// </summary>
    public void SetGameOverWithCrash(int val)
    {

        Rotation.stopsteer = false;
        GameOverDialogue.SetActive(true);

        // Time is saved as seconds text and as minutes and seconds, for example 83 seconds gives
        // "83 sec", mm 1 and ss 23.
        int elapsedtime = gameTimer.GetElapsedTime();
        PlayerPrefs.SetString("time", elapsedtime + " sec");
        PlayerPrefs.SetInt("mm", elapsedtime / 60);
        PlayerPrefs.SetInt("ss", elapsedtime % 60);


        Handheld.Vibrate();
        // formula is the level number times 100 plus a time bonus plus carscore; in scene 4 with
        // worst time 30 and 24 seconds taken, it is 100 + (30 - 24) / 60 * 100 = 100 + 10, plus
        // carscore.
        int constant_amount = (Application.loadedLevel - 3) * 100;
        float bonus = ((Level_WorstTime[Application.loadedLevel - 4] - elapsedtime) / 60f) * 100f;
        int carscore = PlayerPrefs.GetInt("carscore");
        int[] life_array = { 25, 50, 100, 100, 100, 100 };
        // The first five levels (scenes 4 to 8) get no life bonus; later levels add 25 with one
        // life, 50 with two and 100 with three or more, and life_array[0] when life is zero or
        // less.
        if (Application.loadedLevel - 4 <= 4)
        {
            formula = constant_amount + (int)bonus + carscore;
        }
        else if (life > 0)
        {
            formula = constant_amount + (int)bonus + life_array[life - 1] + carscore;
        }
        else
        {
            formula = constant_amount + (int)bonus + life_array[0] + carscore;
        }

        bool showAd = false;
        // Crash: stops the trucks, shakes the camera, halts the selected car and its sounds, and
        // gives the level zero cash.
        if (val == 1)//Crashed
        {
            if (!crashPlayed)
            {
                audio.PlayOneShot(sound_crash);
                // The fail sound below still plays on every crash call; only the crash sound is
                // limited to once.
                crashPlayed = true;
            }
            StopGameObjects(true);
            iTween.ShakeRotation(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f));
            iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
            // StartCoroutine("wait") finds the coroutine by name, so renaming wait would break the
            // crash panel.
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
            StartCoroutine("wait");
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            isCrashed = true;
            isGameOver = true;
            audio.PlayOneShot(sound_fail);
            // A crash overwrites the level's stored cash with 0, even after an earlier win.
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            PlayerPrefs.Save();
            showAd = true;
        }
        else if (val == 2)//Completed
        {
            StopGameObjects(true);
            gameCompleted = true;
            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = Completed;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
            // Scene 23 is the last entry of the time tables, so child 1 is only enabled below it
            // and child 2 is moved instead.
            if (Application.loadedLevel < 23)
            {
                GameOverDialogue.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                GameOverDialogue.transform.GetChild(2).localPosition = new Vector3(1.1f, -1.163354f, -0.01385f);
            }

            // Cash is paid as formula times 10 and added to the running total; cash_level keeps
            // only this run's amount.
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + (formula * 10));
            // Unlocks the next level once: finishing scene 5 (level 2) raises "levels" to 3 if it
            // was 2 or lower.
            if (PlayerPrefs.GetInt("levels", 1) <= (Application.loadedLevel - 3))
            {
                PlayerPrefs.SetInt("levels", (Application.loadedLevel - 3) + 1);
            }
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), formula * 10);
            PlayerPrefs.Save();
            isGameOver = true;
            isCrashed = false;

            // Star limits are four times the table times; for scene 4 they are 60 and 120, so 60
            // or less earns 3 stars, 61 to 90 earns 2, and more earns 1.
            int rate_5 = 4 * Level_BestTime[level - 4];
            int rate_2 = 4 * Level_WorstTime[level - 4];

            // The first completion stores its time; later ones replace it only when faster.
            if (PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), -1) == -1)
            {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), elapsedtime);
                PlayerPrefs.Save();
            }
            if (elapsedtime < PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), 0))
            {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), elapsedtime);
                PlayerPrefs.Save();
            }

            // The shown cash is the stored cash_level value written above.
            if (elapsedtime <= rate_5)
            {
                Cashshow.SetActive(true);
                Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("cash_level" + (Application.loadedLevel - 4)).ToString();
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
                //5 stars
                if ((level - 4) >= 5)
                {
                    // From the sixth level on, a box is granted only when it beats the stored box
                    // tier and at least one coin was collected; the coins it adds are given once
                    // per tier.
                    if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 3)
                    {
                        if (totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 3);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 300);
                            PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 300));                           
                        }
                    }
                }
                if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 3)
                {
                    PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 3);
                }
            }
            else if (elapsedtime <= rate_5 + ((rate_2 - rate_5) / 2))
            {
                // Middle tier: the same cash and time display, but box tier 2 and 200 coins.
                Cashshow.SetActive(true);
                Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("cash_level" + (Application.loadedLevel - 4)).ToString();
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
                //2 stars
                if ((level - 4) >= 5)
                {
                    if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 2)
                    {
                        if (totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 2);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 200);
                            PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 200));
                        }
                    }
                }
                if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2)
                {
                    PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 2);
                }
            }
            else if (elapsedtime > rate_5 + ((rate_2 - rate_5) / 2))
            {
                Cashshow.SetActive(true);
                // In the slowest tier the shown number comes from ScoreCalculate, which also
                // raises "Score" by 1000.
                Cashshow.GetComponent<TextMesh>().text = ScoreCalculate().ToString();
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
                //1 stars
                if ((level - 4) >= 5)
                {
                    if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 1)
                    {
                        if (totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 1);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 100);
                            PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 100));
                        }
                    }
                }
                if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2)
                {
                    PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 1);
                }
            }
            PlayerPrefs.Save();
            showAd = true;
            audio.PlayOneShot(sound_win);
        }
        else if (val == 3)
        {
            // Time-up: the trucks stop, the timeup sprite is used and the level's cash is set to
            // 0.
            StopGameObjects(true);
            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = timeup;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).localPosition = new Vector3(1.1f, -0.542648f, -0.01385f);
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            PlayerPrefs.Save();
            audio.PlayOneShot(sound_fail);
            Cashshow.SetActive(true);
            Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Score").ToString();
            Timeshow.SetActive(true);
            Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
            showAd = true;
        }

        // Each ending branch sets showAd, so a Chartboost interstitial follows any crash, finish
        // or time-up on Android.
        if (showAd && Application.platform == RuntimePlatform.Android)
        {
            ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        PlayerPrefs.Save();
    }

    /*
   * 
   * In this method drives the game and controls end of level results
   */

    private void Update()
    {
        // Reads the count of "parked"-tagged objects every frame to stage the level.
        parkedCars = GameObject.FindGameObjectsWithTag("parked");
        if (parkedCars.Length == 1)
        {
            Carz[1].SetActive(true);
        }
        // With two parked, control moves to the second truck; the activeTruck guard matters
        // because GameObject.Find skips inactive objects, so a second pass would find none of
        // these buttons.
        if (parkedCars.Length == 2 && !activeTruck)
        {
            GameObject.Find("cambutton").SetActive(false);
            GameObject.Find("up").SetActive(false);
            GameObject.Find("down").SetActive(false);
            truck.GetComponent<Rotation>().enabled = true;
            // The truck stays kinematic for one more second while its controller starts, then
            // physics takes over.
            StartCoroutine("waitfortruck");
            truck.GetComponent<CarController>().enabled = true;
            truck.GetComponent<CarController>().isGameStarted(true);
            // The new tag lets StopGameObjects pause and resume this truck like the first.
            truck.tag = "Trucks";
            selectedCar = truck;
            GameObject.Find("Truck1").SetActive(false);
            activeTruck = true;
        }
        // On Android the back key works as the pause button and follows its rules.
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            if (Application.platform == RuntimePlatform.Android)
            {
                MainMenu_Button_Pause_OnClick();
            }
        }
        // Taps are tested against colliders through hcamera, so panel buttons are world objects
        // rather than OnGUI buttons.
        Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {

            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.gameObject == Restart)
                {
                    Button_Restart_OnClick();
                }
                if (hit.collider.gameObject == Mainmenu)
                {
                    Button_MainMenu_OnClick();
                }
                if (hit.collider.gameObject == Next)
                {
                    Button_Next_OnClick();
                }
                if (hit.collider.gameObject == leaderBoard)
                {
                    Play_ButtonClickSound();
                    button_Leaderboard();
                }
            }
        }
    }

    private void button_Leaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    private Timer CreateTimer(int delay_)
    {
        // Clones the template, which still holds its component though inactive, and sets the
        // clone's duration.
        GameObject gameObject = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer script = (Timer)gameObject.GetComponent("Timer");
        script.SetTimeDuration(delay_);

        return script;
    }

    private GameTimer CreateGameTimer(int delay_)
    {
        GameObject gameObject = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer script = (GameTimer)gameObject.GetComponent("GameTimer");
        script.SetTimeDuration(delay_);

        return script;
    }

    private void OnGUI()
    {
        gameGUI.OnGUI();
        GUI.skin = skin_font;
        skin_font.label.normal.textColor = Color.blue;
        skin_font.label.fontSize = (int)Utils.getX(20);

        // The score label reads "Score" from PlayerPrefs every frame, so changes made by
        // ScoreCalculate show at once.
        GUI.Label(new Rect(Utils.getX(45), Utils.getY(73), 200, 100), string.Empty + PlayerPrefs.GetInt("Score"));
        GUI.depth = 1;
        if (pauseDialog.isShown)
        {
            // Each shown dialog draws over a full-screen translucent texture before its own
            // controls.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            pauseDialog.OnGUI();
        }
        if (exitDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            exitDialog.OnGUI();
        }
        if (restartDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            restartDialog.OnGUI();
        }
    }

    private int ScoreCalculate()
    {
        int total;
        // Both branches give 1000 plus the stored "Score", since the first branch covers a stored
        // 0; the new total is saved and returned.
        if (PlayerPrefs.GetInt("Score") == 0)
            total = 1000;
        else
            total = 1000 + PlayerPrefs.GetInt("Score");
        PlayerPrefs.SetInt("Score", total);
        return total;
    }

    private void Play_ButtonClickSound()
    {
        audio.PlayOneShot(sound_touch);
    }

    private IEnumerator waitfortruck()
    {
        yield return new WaitForSeconds(1f);
        // Releases the second truck to physics one second after the switch in Update.
        truck.transform.rigidbody.isKinematic = false;
    }
}
