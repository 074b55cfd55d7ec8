/*
 * Plays level 1 once with scripted input and prints a timestamped line after each step. All input
 * goes through Level, so it lands in whole frames of 0.02 s each. The printed values come from
 * wheels, saved settings, panel texts and static flags after those frames. The steps run in order
 * on one level, and each starts from the state the previous ones left.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays level 1 (scene 4) on the engine stand-in with scripted input and prints what happens.
/// </summary>
public static class Program
{
    static Level level;

    static void Show(string what)
    {
        // Time is seconds since Build, printed 6 wide with two decimals, so 1.6 prints as "
        // 1.60".
        Console.WriteLine(string.Format("{0,6:F2} s  {1}", Time.timeSinceLevelLoad, what));
    }

    public static void Main()
    {
        level = Level.Build(4);
        Show("Level 1 built; the label slides in and out");
        level.PlayIntro();
        Show("level started: camera follows " + level.follow.target.name + ", steering " + (Rotation.stopsteer ? "on" : "off"));

        // The button stays held through the 10 frames below, 0.2 s of gas, because nothing clears
        // mouseHeld until Release.
        level.Press(level.ScreenOf(level.gas));
        Level.Frames(10);
        Show("gas held: rear motor torque " + level.Wheel(2).motorTorque + ", engine pitch " + level.controller.carIdle_audio.pitch.ToString("F2"));
        level.Release();
        level.Click(level.gearlevel);
        level.Press(level.ScreenOf(level.gas));
        Show("reverse gear and gas: rear motor torque " + level.Wheel(2).motorTorque);
        level.Release();
        level.Click(level.gearlevel);
        level.Press(level.ScreenOf(level.breakpad));
        Show("brake: brake torque " + level.Wheel(0).brakeTorque);
        level.Release();

        // The first point, x = 200, lies in the left half of the 800-wide screen, so Rotation
        // starts a drag there. The move to 290 adds (290 - 200) * 800 / 800 = 90 degrees of wheel,
        // well inside ±270. Clear wiped the settings, so "steering" reads 0 and the drag path
        // runs.
        level.Press(new Vector3(200, 240, 0));
        level.Press(new Vector3(290, 240, 0));
        Level.Frames(1);
        Show("steering drag of 90 px: front steer angle " + level.Wheel(0).steerAngle);
        level.Release();

        level.Click(level.up);
        Show("lift up: playing \"up\" " + level.truck1.animation.IsPlaying("up") + ", camera on " + level.follow.target.name);
        // 80 frames make 1.6 s, longer than the 1.5 s lift clips.
        Level.Frames(80);
        level.Click(level.down);
        Show("lift down: playing \"Down\" " + level.truck1.animation.IsPlaying("Down") + ", camera on " + level.follow.target.name);
        Level.Frames(80);
        Show("lift done: camera back on " + level.follow.target.name);

        // The car's first collider in its hierarchy is "own" and the loader's collider is "other".
        // The two frames let the result show before it is read.
        Level.Touch(level.car1, "OnCollisionStay", level.car1.GetComponentsInChildren<Collider>()[0], level.loader.GetComponent<Collider>());
        Level.Frames(2);
        Show("car1 touched the loader: tag " + level.car1.tag + ", on " + level.car1.transform.parent.name + ", car2 shown " + level.car2.activeSelf + ", saved Cars " + PlayerPrefs.GetInt("Cars"));
        Level.Touch(level.car2, "OnCollisionStay", level.car2.GetComponentsInChildren<Collider>()[0], level.loader.GetComponent<Collider>());
        Level.Frames(2);
        Show("car2 loaded: control on truck " + level.truckController.enabled + ", Truck1 active " + level.truck1.activeSelf + ", up button shown " + level.up.activeSelf);

        // This puts the truck over the parking spot's centre at (60, -0.4, 0).
        level.truck.transform.position = new Vector3(60, 0, 0);
        Level.Frames(1);
        Show("truck over the parking spot: completed " + GamePlayScript.gameCompleted);
        // Any key never saved reads as 0.
        Show("cash " + PlayerPrefs.GetInt("cash") + ", stars " + PlayerPrefs.GetInt("level_star0") + ", best time " + PlayerPrefs.GetInt("time_level0") + " s, levels unlocked " + PlayerPrefs.GetInt("levels"));
        Show("panel: " + level.gameOverDialogue.GetComponent<SpriteRenderer>().sprite.name + ", cash " + level.cashshow.GetComponent<TextMesh>().text + ", time " + level.timeshow.GetComponent<TextMesh>().text);

        level.Click(level.next);
        // levelAsked stays -1 if nothing called LoadLevel.
        Show("Next clicked: level asked for " + Application.levelAsked);
    }
}
