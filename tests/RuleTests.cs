/*
 * These tests pin the game's rules by driving a level through the Play, Level and Engine helpers.
 * Each test sets PlayerPrefs or input, lets the level act, then reads the results back from
 * PlayerPrefs, GUI.drawn, Application.levelAsked, static flags and wheel torques. Every test
 * begins with a fresh level or Engine.Clear, so static state such as GamePlayScript.isCrashed
 * reflects only that test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: completion's sums, the crash's guards, the pause dialog's
/// confirmations, the touch controls, the Timer and the horse's route.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Worked sums: scene 8 is level 5, so 10 × (500 + 83) = 5830. Scene 9 is level 6, so 10 × (600
    /// + 33 + 100) = 7330. The per-level key index is the scene number minus 4, so scene 8 writes
    /// cash_level4.
    /// </summary>
    [Theory]
    [InlineData(8, 5830)]
    [InlineData(9, 7330)]
    public void Completion_CashIsTenTimesTheFormula_LifeBonusFromLevelSix(int scene, int cash)
    {
        // At 10 s, level 5 (worst time 60) gets 500 + 83; level 6 (worst time 30) gets 600 + 33
        // and 100 for five lives.
        Level level = Play.Started(scene);
        // A nonzero starting balance shows that completion adds to the total cash rather than
        // overwriting it.
        PlayerPrefs.SetInt("cash", 1000);
        Play.CompleteAfter(level, 10);
        Assert.Equal(1000 + cash, PlayerPrefs.GetInt("cash"));
        // The per-level record holds only that run's earnings, without the starting 1000.
        Assert.Equal(cash, PlayerPrefs.GetInt("cash_level" + (scene - 4)));
    }

    /// <summary>
    /// The bounds are inclusive. At 60 s the level still gets three stars, and at 90 s (halfway
    /// from 60 to 120) it still gets two. One second more drops it to one star.
    /// </summary>
    [Theory]
    [InlineData(60, 3, "500")]
    [InlineData(90, 2, "0")]
    [InlineData(91, 1, "1000")]
    public void Completion_StarsByTime(int seconds, int stars, string shown)
    {
        // Level 1: three stars up to 4 x 15 s, two up to halfway to 4 x 30 s, then one, which
        // shows the saved "Score" raised by 1000 instead of the level's cash.
        Level level = Play.Started();
        PlayerPrefs.SetInt("cash_level0", 0);
        Play.CompleteAfter(level, seconds);
        Assert.Equal(stars, PlayerPrefs.GetInt("level_star0"));
        Assert.Equal(shown, level.cashshow.GetComponent<TextMesh>().text);
    }

    /// <summary>
    /// A slower run (70 s against a saved best of 5 s) leaves the stars, the unlock count and the
    /// best time untouched. A faster run (20 s against 50 s) replaces the best time.
    /// </summary>
    [Fact]
    public void Completion_NeverLowersStarsUnlockOrBestTime()
    {
        Level level = Play.Started();
        PlayerPrefs.SetInt("level_star0", 3);
        PlayerPrefs.SetInt("levels", 7);
        PlayerPrefs.SetInt("time_level0", 5);
        Play.CompleteAfter(level, 70);
        Assert.Equal(3, PlayerPrefs.GetInt("level_star0"));
        Assert.Equal(7, PlayerPrefs.GetInt("levels"));
        Assert.Equal(5, PlayerPrefs.GetInt("time_level0"));

        // A new level is started because the first one has already been completed.
        level = Play.Started();
        PlayerPrefs.SetInt("time_level0", 50);
        Play.CompleteAfter(level, 20);
        Assert.Equal(20, PlayerPrefs.GetInt("time_level0"));
    }

    /// <summary>
    /// Scene 13 maps to index 9. Box 3 and 300 coins are written only when a coin tick reached the
    /// camera, and the same coin amount goes to both the per-level key and the total.
    /// </summary>
    [Theory]
    [InlineData(true, 3, 300)]
    [InlineData(false, 0, 0)]
    public void Completion_BoxAndCoinsFromLevelTenOnceCoinsWereCounted(bool coinCounted, int box, int coins)
    {
        Level level = Play.Started(13);
        if (coinCounted)
        {
            // A single Coin_Tick with value 1 is enough to enable the payout.
            level.mainCamera.SendMessage("Coin_Tick", 1);
        }
        Play.CompleteAfter(level, 10);
        Assert.Equal(box, PlayerPrefs.GetInt("box_level9"));
        Assert.Equal(coins, PlayerPrefs.GetInt("coins_level9"));
        Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void Completion_LastLevelShowsNoNext()
    {
        // Scene 23 is the last level. On it the Next button is hidden, Restart moves to x = 1.1,
        // and the unlock count ends at 21.
        Level level = Play.Started(23);
        Play.CompleteAfter(level, 10);
        Assert.True(GamePlayScript.gameCompleted);
        Assert.False(level.next.activeSelf);
        Assert.Equal(1.1f, level.restart.transform.localPosition.x, 3);
        Assert.Equal(21, PlayerPrefs.GetInt("levels"));
    }

    /// <summary>
    /// The same loader-on-rock contact is delivered twice. Exactly one fail sound and one crash
    /// sound must play, so contacts after the first are ignored.
    /// </summary>
    [Fact]
    public void Crash_SentOnce()
    {
        Level level = Play.Started();
        Collider rock = Play.Tagged("Collider");
        Level.Touch(level.truck1, "OnCollisionEnter", level.loader.GetComponent<Collider>(), rock);
        Level.Touch(level.truck1, "OnCollisionEnter", level.loader.GetComponent<Collider>(), rock);
        Assert.Equal(1, Play.Count(level.mainCamera.audio, "Sounds/fail"));
        Assert.Equal(1, Play.Count(level.mainCamera.audio, "Sounds/crash"));
    }

    [Theory]
    [InlineData("Boats", "terrain")]
    [InlineData("Boats", "body")]
    [InlineData("luggage", "terrain")]
    public void Crash_ByCarsAndLuggage_OnlyBeforeCompletion(string own, string other)
    {
        Level level = Play.Started();
        GameObject carried = new GameObject("carried");
        // The component is added while the object is inactive, and mainCamera is set before
        // activation. This way the reference is in place when Unity runs its Awake and OnEnable.
        carried.SetActive(false);
        carried.AddComponent<luggageColl>().mainCamera = level.mainCamera;
        carried.SetActive(true);
        GameObject receiver = own == "luggage" ? carried : level.car1;
        Level.Touch(receiver, "OnCollisionStay", Play.Tagged(own), Play.Tagged(other));
        Assert.True(GamePlayScript.isCrashed);

        // The second half repeats the same contact after completion, expecting no crash and the
        // Completed panel still shown.
        level = Play.Started();
        Play.CompleteAfter(level, 5);
        // The receiver is chosen again because the new level has its own car1. The carried object
        // from the first half is reused.
        receiver = own == "luggage" ? carried : level.car1;
        Level.Touch(receiver, "OnCollisionStay", Play.Tagged(own), Play.Tagged(other));
        Assert.False(GamePlayScript.isCrashed);
        Assert.Equal("Completed", Play.Panel(level));
    }

    /// <summary>
    /// Starts a fresh level and clicks the GUI point (760, 40), which the dialog tests treat as the
    /// pause button.
    /// </summary>
    static Level Paused()
    {
        Level level = Play.Started();
        Play.ClickGui(760, 40);
        return level;
    }

    [Fact]
    public void PauseDialog_NoReturnsToThePauseMenu_ExitYesSavesAndLeaves()
    {
        Level level = Paused();
        PlayerPrefs.SetInt("rateus", 2);
        // Click points used here: (400, 235) is Restart, (400, 315) is Exit, (580, 275) is No and
        // (220, 275) is Yes.
        Play.ClickGui(400, 235);
        Assert.Contains("Restart the level?", GUI.drawn);
        Play.ClickGui(580, 275);
        // One frame must pass so the GUI redraws the pause menu before GUI.drawn is checked.
        Level.Frames(1);
        Assert.Contains("[Resume]", GUI.drawn);
        Play.ClickGui(400, 315);
        Assert.Contains("Exit to the main menu?", GUI.drawn);
        Play.ClickGui(580, 275);
        Level.Frames(1);
        Assert.Contains("[Resume]", GUI.drawn);
        // A value of -1 shows that answering No asked for no scene load.
        Assert.Equal(-1, Application.levelAsked);
        Play.ClickGui(400, 315);
        Play.ClickGui(220, 275);
        // Answering Yes on Exit loads scene 0, raises rateus from 2 to 3, sets ad_flag to 2 and
        // unfreezes time.
        Assert.Equal(0, Application.levelAsked);
        Assert.Equal(3, PlayerPrefs.GetInt("rateus"));
        Assert.Equal(2, PlayerPrefs.GetInt("ad_flag"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseDialog_RestartYesReloadsUnfrozen_RateUsDoneStaysDone()
    {
        Level level = Paused();
        Play.ClickGui(400, 235);
        Play.ClickGui(220, 275);
        // Restart asks for scene 4, the scene Play.Started builds. It also unfreezes time and sets
        // Rotation.stopsteer.
        Assert.Equal(4, Application.levelAsked);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Rotation.stopsteer);

        level = Paused();
        // A rateus value of -1 survives an Exit with Yes, where 2 became 3 in the previous test.
        PlayerPrefs.SetInt("rateus", -1);
        Play.ClickGui(400, 315);
        Play.ClickGui(220, 275);
        Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
    }

    /// <summary>
    /// Replaces the whole touch list and then plays one frame. Any touch left out counts as lifted,
    /// so calling it with no touches releases everything.
    /// </summary>
    static void Touches(params Touch[] touches)
    {
        Input.touches.Clear();
        Input.touches.AddRange(touches);
        Engine.PlayFrame();
    }

    static Touch On(Level level, GameObject control, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.position = level.ScreenOf(control);
        touch.phase = phase;
        return touch;
    }

    [Fact]
    public void Driving_AndroidTouches_FourWheelDriveAndReverse()
    {
        // The platform and the four-wheel-drive flag are set before PlayIntro and the 100 warm-up
        // frames.
        Level level = Level.Build(4);
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.SetInt("fourwheeldrive", 1);
        level.PlayIntro();
        Level.Frames(100);
        Touches(On(level, level.gas, TouchPhase.Began));
        // With four-wheel drive, the gas applies 300 to both wheel 0 and wheel 3.
        Assert.Equal(300f, level.Wheel(0).motorTorque);
        Assert.Equal(300f, level.Wheel(3).motorTorque);
        Touches(On(level, level.gas, TouchPhase.Stationary), On(level, level.gearlevel, TouchPhase.Began));
        Assert.True(level.gearlevel.animation.IsPlaying("GearDownAnimation"));
        // Touching the gear plays GearDownAnimation and turns the motor torque negative.
        Assert.Equal(-300f, level.Wheel(1).motorTorque);
        // Past the top pitch the gas stays on; a brake with another finger cuts all four wheels.
        for (int i = 0; i < 45; i++)
        {
            Touches(On(level, level.gas, TouchPhase.Stationary));
        }
        Touches(On(level, level.gas, TouchPhase.Stationary), On(level, level.breakpad, TouchPhase.Began));
        Assert.Equal(70f, level.Wheel(0).brakeTorque, 3);
        Assert.Equal(0f, level.Wheel(0).motorTorque);
        Assert.Equal(0f, level.Wheel(1).motorTorque);
        // Lifting every finger zeroes the motor torque. A brake touched alone then applies 70.
        Touches();
        Assert.Equal(0f, level.Wheel(2).motorTorque);
        Touches(On(level, level.breakpad, TouchPhase.Began));
        Assert.Equal(70f, level.Wheel(2).brakeTorque, 3);
    }

    [Fact]
    public void Timer_PauseResumeIncrementDecrementAndToggle()
    {
        Engine.Clear();
        Timer timer = new GameObject("Timer").AddComponent<Timer>();
        // Judging by the assertions, 50 frames make one second, and Toggle returns true once for
        // each elapsed duration. That gives false at 30 frames, true once at 55, then false, and
        // true again at 107.
        timer.SetTimeDuration(1);
        Level.Frames(30);
        Assert.False(timer.Toggle());
        Level.Frames(25);
        Assert.True(timer.Toggle());
        Assert.False(timer.Toggle());
        Level.Frames(52);
        Assert.True(timer.Toggle());

        // While paused, the elapsed time holds at 2 and Toggle stays false.
        timer.pause();
        Level.Frames(100);
        Assert.Equal(2, timer.GetElapsedTime());
        Assert.False(timer.Toggle());
        timer.resume();
        Level.Frames(50);
        Assert.Equal(3, timer.GetElapsedTime());

        // Increment(1) lowers the elapsed time by one second and Decrement(1) raises it back.
        timer.Increment(1);
        Assert.Equal(2, timer.GetElapsedTime());
        timer.Decrement(1);
        Assert.Equal(3, timer.GetElapsedTime());
        // Moving the start past now, or before the level's load, starts the timer again.
        timer.Increment(10);
        Assert.Equal(0, timer.GetElapsedTime());
        Level.Frames(100);
        Assert.Equal(2, timer.GetElapsedTime());
        timer.Decrement(10);
        Assert.Equal(0, timer.GetElapsedTime());
    }

    [Fact]
    public void Horse_IdlesFiveSecondsAtWaypointOneThenWalks()
    {
        // The horse from JobTests is placed alone in a cleared engine.
        Engine.Clear();
        waypoints horse = JobTests.Horse();
        Engine.PlayFrame();
        // The first trigger moves the horse to waypoint 1, where it idles without moving.
        horse.SendMessage("OnTriggerEnter", null);
        Assert.Equal(1, horse.waypoint);
        Assert.True(horse.animation.IsPlaying("Horse_Idle"));
        Assert.Equal(0f, JobTests.Step(horse.gameObject));
        // After 248 frames it has still not moved. The walk begins only at 250 frames, which is
        // five seconds at 50 frames per second.
        Level.Frames(248);
        Assert.Equal(0f, JobTests.Step(horse.gameObject));
        Level.Frames(2);
        Assert.True(horse.animation.IsPlaying("Horse_Walk"));
        // Walking moves the horse 0.55 units per second and running moves it 1.5. Two more
        // triggers switch it to a run.
        Assert.Equal(0.55f * Time.deltaTime, JobTests.Step(horse.gameObject), 4);
        horse.SendMessage("OnTriggerEnter", null);
        horse.SendMessage("OnTriggerEnter", null);
        Assert.True(horse.animation.IsPlaying("Horse_Run"));
        Assert.Equal(1.5f * Time.deltaTime, JobTests.Step(horse.gameObject), 4);
    }
}
