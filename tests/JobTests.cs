/*
 * Each test builds a scene, either through the Level and Play helpers or by hand after
 * Engine.Clear. It then steps whole frames and checks the state the game scripts leave in
 * components, PlayerPrefs and static flags. The expected times assume the 0.02 s frame that the
 * existing comments rely on, so 50 frames are one second of game time. Screen points are given on
 * an 800 by 480 layout unless a test sets Screen itself.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job that the game does, through the scripts as a level joins them.
/// </summary>
public class JobTests
{
    [Fact]
    public void LevelStart_IntroThenClock()
    {
        Level level = Level.Build(4);
        // After one frame the follow camera already targets Truck1, before the intro has run.
        Level.Frames(1);
        Assert.Same(level.truck1.transform, level.follow.target);
        // 55 frames is 1.1 s, and the game still has not started, so only PlayIntro moves the
        // label on from 0.2 to 2 and starts it.
        Level.Frames(55);
        Assert.Equal(0.2f, level.label.transform.position.x, 3);
        Assert.False(level.controller.isGameStart);
        level.PlayIntro();
        Assert.Equal(2f, level.label.transform.position.x, 3);
        Assert.True(level.controller.isGameStart);
        // The follow camera has come down behind and above Truck1, looking at it.
        Assert.Equal(-10f, level.mainCamera.transform.position.z, 1);
        Assert.Equal(5f, level.mainCamera.transform.position.y, 1);
        Assert.True(level.mainCamera.transform.TransformDirection(Vector3.forward).y < -0.4f);
        // 110 frames is 2.2 s, which the clock reports as 2 whole seconds.
        Level.Frames(110);
        Assert.Equal(2, Play.Clock().GetElapsedTime());
    }

    [Fact]
    public void Driving_GasBrakeAndTyres()
    {
        Level level = Play.Started();
        // Gas drives only the rear wheels, 2 and 3, and leaves the front ones at zero; the idle
        // sound's pitch rises with it.
        level.Press(level.ScreenOf(level.gas));
        Level.Frames(5);
        Assert.Equal(300f, level.Wheel(2).motorTorque);
        Assert.Equal(300f, level.Wheel(3).motorTorque);
        Assert.Equal(0f, level.Wheel(0).motorTorque);
        Assert.True(level.controller.carIdle_audio.pitch > 1.05f);
        level.Release();
        // Letting go of the button lets go of the gas.
        Assert.Equal(0f, level.Wheel(2).motorTorque);
        // Pressing the brake pad sets brake torque and leaves the motor at zero.
        level.Press(level.ScreenOf(level.breakpad));
        Assert.Equal(70f, level.Wheel(3).brakeTorque, 3);
        Assert.Equal(0f, level.Wheel(2).motorTorque);
        level.Release();
        // rpm is written by hand, since nothing in this scene turns the wheel; the tyre's x turn
        // is read from its quaternion, whose x is the sine of half the angle.
        level.Wheel(2).rpm = 100;
        Level.Frames(1);
        // 100 rpm for 0.02 s is 12 degrees.
        Assert.Equal(Math.Sin(6 * Math.PI / 180), level.controller.tyre[2].localRotation.x, 3);
    }

    [Fact]
    public void Steering_DragTurnsFrontWheelsUpToTheSavedLock()
    {
        Level level = Level.Build(4);
        // The steering lock is read from PlayerPrefs, so it is saved before the intro starts the
        // level.
        PlayerPrefs.SetInt("steer", 30);
        level.PlayIntro();
        level.Press(new Vector3(100, 240, 0));
        // A 90-pixel drag to the right gives 10 degrees on both front wheels. The rear wheels keep
        // 0, and the front disk turns 10 degrees about y, so its quaternion y is sin 5°.
        level.Press(new Vector3(190, 240, 0));
        Level.Frames(1);
        Assert.Equal(10f, level.Wheel(0).steerAngle, 3);
        Assert.Equal(10f, level.Wheel(1).steerAngle, 3);
        Assert.Equal(0f, level.Wheel(2).steerAngle);
        Assert.Equal(Math.Sin(5 * Math.PI / 180), level.controller.frdisks[0].localRotation.y, 3);
        // Dragging on to 700 stops at the saved lock of 30 instead of going further.
        level.Press(new Vector3(700, 240, 0));
        Level.Frames(1);
        Assert.Equal(30f, level.Wheel(0).steerAngle, 3);
        level.Release();
        // Letting go centres the wheels again.
        Level.Frames(1);
        Assert.Equal(0f, level.Wheel(0).steerAngle);

        // With stopsteer cleared, the same drag steers nothing.
        Rotation.stopsteer = false;
        level.Press(new Vector3(100, 240, 0));
        level.Press(new Vector3(190, 240, 0));
        Level.Frames(1);
        Assert.Equal(0f, level.Wheel(0).steerAngle);
    }

    [Fact]
    public void LiftAndCameraButtons()
    {
        Level level = Play.Started();
        Animation lift = level.truck1.animation;
        level.Click(level.up);
        // The first click on up plays the "up" clip and hands the follow camera to the look point;
        // 80 frames (1.6 s) later the camera is back on Truck1.
        Assert.True(lift.IsPlaying("up"));
        Assert.Same(level.look.transform, level.follow.target);
        Level.Frames(80);
        Assert.Same(level.truck1.transform, level.follow.target);
        // A second click on up while raised stops the lift.
        level.Click(level.up);
        Assert.False(lift.isPlaying);
        level.Click(level.down);
        Assert.True(lift.IsPlaying("Down"));
        Assert.Same(level.look.transform, level.follow.target);
        Level.Frames(80);
        // Clicking down again after it is lowered plays "normal", so each button alternates
        // between two moves.
        level.Click(level.down);
        Assert.True(lift.IsPlaying("normal"));

        // The camera button switches the internal camera off and back on, one click at a time.
        level.Click(level.cambutton);
        Assert.False(level.internalcamera.enabled);
        level.Click(level.cambutton);
        Assert.True(level.internalcamera.enabled);
    }

    [Fact]
    public void LoadingCars_ParkBothThenHandControlToTruck()
    {
        Level level = Play.Started();
        // The waiting car is held by 3000 brake torque on its wheel, and the second car stays
        // hidden until the first is parked.
        Assert.Equal(3000f, level.car1.GetComponent<CarHandling>().Wc[0].brakeTorque);
        Assert.False(level.car2.activeSelf);
        Collider loader = level.loader.GetComponent<Collider>();
        // The car is touched against the loader through OnCollisionStay. On the next frame it is
        // tagged parked, parented to the trailer at a fixed local z, counted in "Cars", and the
        // second car appears.
        Level.Touch(level.car1, "OnCollisionStay", level.car1.GetComponentsInChildren<Collider>()[0], loader);
        Level.Frames(1);
        Assert.Equal("parked", level.car1.tag);
        Assert.Same(level.trailer.transform, level.car1.transform.parent);
        Assert.Equal(0.6286857f, level.car1.transform.localPosition.z, 4);
        Assert.Equal(1, PlayerPrefs.GetInt("Cars"));
        Assert.True(level.car2.activeSelf);
        // The arrow turns to the last car marked parked: car2, 5 across and 20 back of it.
        Vector3 arrow = level.arrow.transform.TransformDirection(Vector3.forward);
        Assert.Equal(-0.25f, arrow.x / arrow.z, 2);

        Level.Touch(level.car2, "OnCollisionStay", level.car2.GetComponentsInChildren<Collider>()[0], loader);
        Level.Frames(1);
        // Parking the second car passes control to the truck. The truck gets its controller and
        // steering, takes the "Trucks" tag, and replaces Truck1, and the lift and camera buttons
        // are hidden.
        Assert.True(level.truckController.enabled);
        Assert.True(level.truck.GetComponent<Rotation>().enabled);
        Assert.Equal("Trucks", level.truck.tag);
        Assert.False(level.truck1.activeSelf);
        Assert.False(level.up.activeSelf || level.down.activeSelf || level.cambutton.activeSelf);
        // After 55 frames (1.1 s) the truck's body is no longer kinematic and the follow camera is
        // on it.
        Level.Frames(55);
        Assert.False(level.truck.rigidbody.isKinematic);
        Assert.Same(level.truck.transform, level.follow.target);
        // A crash now stops the truck in control, not the Truck1 it replaced.
        Level.Touch(level.truck, "OnCollisionEnter", level.Wheel(0), Play.Tagged("Collider"));
        Assert.False(level.truckController.isGameStart);
        Assert.False(level.truckController.carIdle_audio.isPlaying);
    }

    [Fact]
    public void Crash_PanelAfterAFifthOfASecond()
    {
        Level level = Play.Started();
        // Score and the level's cash are set so that the crash can be seen to zero the cash and
        // show Score.
        PlayerPrefs.SetInt("Score", 1234);
        PlayerPrefs.SetInt("cash_level0", 500);
        // 100 frames is 2 s of play, the "2 sec" shown on the panel.
        Level.Frames(100);
        Level.Touch(level.truck1, "OnCollisionEnter", level.loader.GetComponent<Collider>(), Play.Tagged("Collider"));
        // The crash reacts at once: the crash sound plays once, the camera gets a shake tween,
        // play stops, and the front wheel brakes at 900.
        Assert.True(GamePlayScript.isCrashed);
        Assert.Equal(1, Play.Count(level.mainCamera.audio, "Sounds/crash"));
        Assert.NotNull(level.mainCamera.GetComponent<iTween>());
        Assert.False(level.controller.isGameStart);
        Assert.Equal(900f, level.Wheel(0).brakeTorque);
        Assert.Equal(0, PlayerPrefs.GetInt("cash_level0"));
        // The cash panel is still hidden at the moment of the crash.
        Assert.False(level.cashshow.activeSelf);
        // 11 frames is 0.22 s, just past a fifth of a second, when the crashed panel and its texts
        // appear.
        Level.Frames(11);
        Assert.Equal("crashed", Play.Panel(level));
        Assert.Equal("1234", level.cashshow.GetComponent<TextMesh>().text);
        Assert.Equal("2 sec", level.timeshow.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void LevelComplete_CashUnlockStarsAndTime()
    {
        Level level = Play.Started();
        Play.CompleteAfter(level, 10);
        Assert.True(GamePlayScript.gameCompleted);
        Assert.Equal("Completed", Play.Panel(level));
        // 100 for level 1, plus (30 - 10) / 60 * 100 for the time: 133, ten times.
        Assert.Equal(1330, PlayerPrefs.GetInt("cash"));
        // Finishing level 1 unlocks level 2. A 10-second finish earns 3 stars and saves 10 as the
        // level's time, and the next button appears.
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        Assert.Equal(3, PlayerPrefs.GetInt("level_star0"));
        Assert.Equal(10, PlayerPrefs.GetInt("time_level0"));
        Assert.True(level.next.activeSelf);
        Assert.Equal("1330", level.cashshow.GetComponent<TextMesh>().text);
        Assert.Equal("10 sec", level.timeshow.GetComponent<TextMesh>().text);
        Assert.Equal(900f, level.Wheel(0).brakeTorque);
        // A hit after parking doesn't turn the finished level into a crash.
        Level.Touch(level.truck1, "OnCollisionEnter", level.loader.GetComponent<Collider>(), Play.Tagged("Collider"));
        // Waiting the same 0.22 s as a crash shows that the panel stays "Completed" and the saved
        // cash is not zeroed.
        Level.Frames(11);
        Assert.Equal("Completed", Play.Panel(level));
        Assert.Equal(1330, PlayerPrefs.GetInt("cash_level0"));
    }

    [Fact]
    public void TimeUp_AtTheClocksDurationOnce()
    {
        Level level = Play.Started();
        PlayerPrefs.SetInt("cash_level0", 500);
        // 499 × 50 frames is 499 s, still inside the limit.
        Level.Frames(499 * 50);
        Assert.False(level.gameOverDialogue.activeSelf);
        // 60 more frames is 1.2 s, which carries the clock past 500 s, when the time-up panel
        // shows, the cash is zeroed and the truck brakes.
        Level.Frames(60);
        Assert.Equal("timeup", Play.Panel(level));
        Assert.Equal(0, PlayerPrefs.GetInt("cash_level0"));
        Assert.Equal("500 sec", level.timeshow.GetComponent<TextMesh>().text);
        Assert.Equal(900f, level.Wheel(0).brakeTorque);
        // The time-up branch leaves isGameOver unset, so only the clock keeps it to one report.
        Level.Frames(500 * 50);
        Assert.Equal(1, Play.Count(level.mainCamera.audio, "Sounds/fail"));
    }

    [Fact]
    public void PauseMenu_HoldsTheLevelAndResumes()
    {
        Level level = Play.Started();
        // One second of play goes by before the pause button at (760, 40) is clicked.
        Level.Frames(50);
        Play.ClickGui(760, 40);
        Assert.Contains("[Resume]", GUI.drawn);
        // While paused, time stands still, steering is off and the truck brakes, and the gas
        // button gives no torque.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Rotation.stopsteer);
        Assert.Equal(900f, level.Wheel(0).brakeTorque);
        level.Press(level.ScreenOf(level.gas));
        Assert.Equal(0f, level.Wheel(2).motorTorque);
        level.Release();
        // Resume at (400, 155) gives time back and steering back. The clock still reads 1, so the
        // paused time did not count.
        Play.ClickGui(400, 155);
        Level.Frames(1);
        Assert.DoesNotContain("[Resume]", GUI.drawn);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Rotation.stopsteer);
        Assert.Equal(1, Play.Clock().GetElapsedTime());

        // On Android the back key, held for one frame and then let go, opens the pause menu.
        Application.platform = RuntimePlatform.Android;
        Input.keysHeld.Add(KeyCode.Escape);
        Level.Frames(1);
        Input.keysHeld.Clear();
        Level.Frames(1);
        Assert.Contains("[Resume]", GUI.drawn);
        // Once the game is over, the back key opens no pause that would freeze the next scene.
        Play.ClickGui(400, 155);
        // After the crash the game is over, and the same key press leaves time running with no
        // menu.
        Level.Touch(level.truck1, "OnCollisionEnter", level.loader.GetComponent<Collider>(), Play.Tagged("Collider"));
        Input.keysHeld.Add(KeyCode.Escape);
        Level.Frames(1);
        Input.keysHeld.Clear();
        Level.Frames(1);
        Assert.DoesNotContain("[Resume]", GUI.drawn);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EndOfLevelButtons()
    {
        Level level = Play.Started();
        Play.CompleteAfter(level, 5);
        // Restart asks for the current level, 4, again. The main menu asks for level 0 and sets
        // ad_flag to 2. Next asks for level 5, and the leaderboard button shows it once.
        level.Click(level.restart);
        Assert.Equal(4, Application.levelAsked);
        level.Click(level.mainmenu);
        Assert.Equal(0, Application.levelAsked);
        Assert.Equal(2, PlayerPrefs.GetInt("ad_flag"));
        level.Click(level.next);
        Assert.Equal(5, Application.levelAsked);
        level.Click(level.leaderBoard);
        Assert.Equal(1, Social.leaderboardShown);
    }

    [Fact]
    public void SpriteButton()
    {
        Engine.Clear();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject g = new GameObject("Play");
        g.SetActive(false);
        g.transform.position = new Vector3(100, 50, 10);
        SpriteRenderer render = g.AddComponent<SpriteRenderer>();
        Button button = g.AddComponent<Button>();
        button.texture1 = render.sprite = new Sprite();
        button.texture2 = new Sprite();
        // Both sprites are 100 by 50, the size the button's touch area is checked against.
        button.texture1.rect = button.texture2.rect = new Rect(0, 0, 100, 50);
        g.SetActive(true);
        int clicks = 0;
        button.TouchDown_Click_Event += delegate { clicks++; };

        // ScreenToWorldPoint takes off half the screen, so (500, 290) on 800 by 480 is the world
        // point (100, 50), the button's position. Pressing shows texture2, and releasing on the
        // button restores texture1 and fires one click.
        Play.Mouse(500, 290, true);
        Assert.Same(button.texture2, render.sprite);
        Play.Mouse(500, 290, false);
        Assert.Same(button.texture1, render.sprite);
        Assert.Equal(1, clicks);
        // Releasing at 700, world x 300, is off the button, so a press that ends elsewhere gives
        // no click.
        Play.Mouse(500, 290, true);
        Play.Mouse(700, 290, false);
        Assert.Equal(1, clicks);

        // With disableButtons set, the press neither swaps the sprite nor clicks.
        MainMenuSceneScript.disableButtons = true;
        Play.Mouse(500, 290, true);
        Play.Mouse(500, 290, false);
        MainMenuSceneScript.disableButtons = false;
        Assert.Same(button.texture1, render.sprite);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void CameraSwitch_EachClickToggles()
    {
        Engine.Clear();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject inside = new GameObject("InsideCamera");
        inside.SetActive(false);
        GameObject button = new GameObject("Switch");
        button.SetActive(false);
        button.transform.position = new Vector3(0, 0, 10);
        // The collider is the unit cube scaled to 20 by 20 by 1 at z 10, so its half-widths are
        // 10, 10 and 0.5.
        button.transform.localScale = new Vector3(20, 20, 1);
        button.AddComponent<Collider>();
        button.AddComponent<CamerSwitch>().InsideCamera = inside;
        button.SetActive(true);

        // Screen (400, 240) is world (0, 0); the +z ray enters the box at z 9.5, so the click hits
        // and shows the inside camera.
        Play.Mouse(400, 240, true);
        Play.Mouse(400, 240, false);
        Assert.True(inside.activeSelf);
        // Screen (300, 240) is world x −100, outside the box, so nothing toggles.
        Play.Mouse(300, 240, true);
        Play.Mouse(300, 240, false);
        Assert.True(inside.activeSelf);
        // This time the check comes after the press alone, so the toggle happens on touch down.
        Play.Mouse(400, 240, true);
        Assert.False(inside.activeSelf);
    }

    [Fact]
    public void BackgroundFit_CoversTheScreen()
    {
        Engine.Clear();
        Screen.width = 1280;
        Screen.height = 720;
        GameObject bg = new GameObject("bg");
        bg.tag = "bg1";
        GUITexture texture = bg.AddComponent<GUITexture>();
        bg.AddComponent<CarSelectionSceneMultiresolution>();
        Engine.PlayFrame();
        // On 1280 by 720 the texture is inset by half the screen in each direction, so it covers
        // the screen centred on its position.
        Assert.Equal(new Rect(-640, -360, 1280, 720), texture.pixelInset);
    }

    [Fact]
    public void Timer_CountsTheElapsedTime()
    {
        Engine.Clear();
        Timer timer = new GameObject("Timer").AddComponent<Timer>();
        // 110 frames is 2.2 s. GetElapsedTime gives the whole seconds, 2, and GetElapsedSeconds
        // gives the fraction, 2.2.
        Level.Frames(110);
        Assert.Equal(2, timer.GetElapsedTime());
        Assert.Equal(2.2f, timer.GetElapsedSeconds(), 3);
    }

    [Fact]
    public void Utils_ScaleTheLayoutToTheScreen()
    {
        Engine.Clear();
        Screen.width = 1280;
        Screen.height = 720;
        // On 1280 by 720 the 800 by 480 layout scales by 1.6 across and 1.5 down; percX and percY
        // scale by the same factors, 80 × 1.6 = 128 and 48 × 1.5 = 72.
        Assert.Equal(640f, Utils.getX(400));
        Assert.Equal(360f, Utils.getY(240));
        Assert.Equal(128f, Utils.percX(80));
        Assert.Equal(72f, Utils.percY(48));
        Input.keysHeld.Add(KeyCode.Escape);
        Assert.True(new Utils().isBackKeyPressed());
        // The key is still held after a frame, yet it no longer counts, so a press is reported
        // only in the frame it starts.
        Engine.PlayFrame();
        Assert.False(new Utils().isBackKeyPressed());
    }

    static GameObject Walker(string name, float x)
    {
        GameObject g = new GameObject(name);
        // Built inactive so that position, animation and clips are all in place before the scripts
        // added later start.
        g.SetActive(false);
        g.transform.position = new Vector3(x, 0, 0);
        Animation animation = g.AddComponent<Animation>();
        foreach (string clip in new string[] { "Horse_Run", "Horse_Idle", "Horse_Walk" })
        {
            animation.AddClip(clip, 1);
        }
        return g;
    }

    static Transform[] Route(float x)
    {
        Transform[] route = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            route[i] = new GameObject("Waypoint" + i).transform;
            // Waypoints stand 100 apart along z at the walker's own x, so each route runs straight
            // ahead.
            route[i].position = new Vector3(x, 0, 100 * (i + 1));
        }
        return route;
    }

    /// <summary>
    /// Plays one frame and returns the straight-line distance the object moved in it.
    /// </summary>
    internal static float Step(GameObject g)
    {
        Vector3 before = g.transform.position;
        Engine.PlayFrame();
        Vector3 d = g.transform.position - before;
        return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    internal static waypoints Horse()
    {
        GameObject horse = Walker("Horse", 0);
        waypoints route = horse.AddComponent<waypoints>();
        route.target = Route(0);
        horse.SetActive(true);
        return route;
    }

    [Fact]
    public void HorseAndCartRoutes()
    {
        Engine.Clear();
        waypoints horse = Horse();
        GameObject cart = Walker("Cart", 50);
        cartScript cartRoute = cart.AddComponent<cartScript>();
        cartRoute.target = Route(50);
        cartRoute.Tyres = new Transform[] { new GameObject("Tyre").transform };
        cart.SetActive(true);
        GameObject driven = new GameObject("Driven");
        driven.AddComponent<horseDrive>();

        Engine.PlayFrame();
        Assert.True(horse.animation.IsPlaying("Horse_Run"));
        // Horse and cart move at 1.5 and 1.7 units per second, scaled by the frame time. The
        // driven object moves 0.55 per frame, whatever the frame time.
        Assert.Equal(1.5f * Time.deltaTime, Step(horse.gameObject), 4);
        Assert.Equal(1.7f * Time.deltaTime, Step(cart), 4);
        Assert.Equal(0.55f, Step(driven), 3);
        // The cart's tyre turns 28 degrees in the frame, read back through twice the arcsine of
        // its quaternion x.
        Assert.Equal(7f * 4, 2 * Math.Asin(cartRoute.Tyres[0].localRotation.x) * 180 / Math.PI, 1);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i, cartRoute.waypoint);
            // Each trigger advances the cart one waypoint, and after the third it wraps to 0, with
            // the first waypoint active again and the last hidden.
            cart.SendMessage("OnTriggerEnter", null);
        }
        Assert.Equal(0, cartRoute.waypoint);
        Assert.True(cartRoute.target[0].gameObject.activeSelf);
        Assert.False(cartRoute.target[2].gameObject.activeSelf);
    }

    [Fact]
    public void PathsAndHurdles()
    {
        Engine.Clear();
        GameObject truck = new GameObject("truck");
        GameObject ambulance = new GameObject("Ambulance");
        ambulance.SetActive(false);
        GameObject path = new GameObject("path");
        path.tag = "paths";
        GameObject hurdle = new GameObject("hurdle");
        hurdle.tag = "hurdle";
        pathNavigation navigation = new GameObject("Navigation").AddComponent<pathNavigation>();
        navigation.truck = truck;
        navigation.Ambulance = ambulance;
        // While the truck is active, hurdles show and paths hide. Once only the ambulance is
        // active, the next frame swaps them.
        Engine.PlayFrame();
        Assert.True(hurdle.activeSelf);
        Assert.False(path.activeSelf);
        truck.SetActive(false);
        ambulance.SetActive(true);
        Engine.PlayFrame();
        Assert.False(hurdle.activeSelf);
        Assert.True(path.activeSelf);
    }

    [Fact]
    public void WheelHelpers()
    {
        Engine.Clear();
        GameObject car = new GameObject("Car");
        WheelCollider wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
        wheel.transform.parent = car.transform;
        car.AddComponent<brakes>();
        GameObject tyre = new GameObject("Tyre");
        tyre.AddComponent<WheelCollider>().rpm = 100;
        tyre.AddComponent<tyreRotation>();
        Engine.PlayFrame();
        // brakes sets 2000 on the wheel under its object. tyreRotation turns the tyre by its own
        // wheel's 100 rpm: 12 degrees in one 0.02 s frame, so x is sin 6°.
        Assert.Equal(2000f, wheel.brakeTorque);
        Assert.Equal(Math.Sin(6 * Math.PI / 180), tyre.transform.localRotation.x, 3);
    }

    [Theory]
    [InlineData(typeof(Arrowanimation))]
    [InlineData(typeof(itweenArrow))]
    public void ArrowFadesToHalfAndLoops(Type script)
    {
        Engine.Clear();
        GameObject arrow = new GameObject("Arrow");
        Renderer renderer = arrow.AddComponent<Renderer>();
        arrow.AddComponent(script);
        float lowest = 1;
        bool again = false;
        // 60 frames is 1.2 s. Within it, each script must bring alpha down to about half and then
        // back above 0.9, proving that the fade loops.
        for (int i = 0; i < 60; i++)
        {
            Engine.PlayFrame();
            lowest = Math.Min(lowest, renderer.material.color.a);
            again = again || (lowest < 0.55f && renderer.material.color.a > 0.9f);
        }
        Assert.InRange(lowest, 0.4f, 0.5001f);
        Assert.True(again);
    }
}
