using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's moves that the tests share, on top of the example's Level.
/// </summary>
static class Play
{
    /// <summary>
    /// Level 1 (or the given scene) built and played through its intro.
    /// </summary>
    public static Level Started(int scene = 4)
    {
        Level level = Level.Build(scene);
        level.PlayIntro();
        return level;
    }

    public static GameTimer Clock()
    {
        return GameObject.Find("GameTimer(Clone)").GetComponent<GameTimer>();
    }

    /// <summary>
    /// Plays the given seconds of the level clock, then sets the truck over the parking spot.
    /// </summary>
    public static void CompleteAfter(Level level, int seconds)
    {
        Level.Frames(seconds * 50 + 10);
        level.truck.transform.position = new Vector3(60, 0, 0);
        Level.Frames(1);
    }

    public static void Mouse(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseHeld = held;
        Engine.PlayFrame();
    }

    /// <summary>
    /// A GUI click at a point given, as in GUI space, from the top of the 800 x 480 screen.
    /// </summary>
    public static void ClickGui(float x, float yFromTop)
    {
        Mouse(x, 480 - yFromTop, true);
        Mouse(x, 480 - yFromTop, false);
    }

    public static Collider Tagged(string tag)
    {
        GameObject g = new GameObject(tag);
        g.tag = tag;
        return g.AddComponent<Collider>();
    }

    public static string Panel(Level level)
    {
        return level.gameOverDialogue.GetComponent<SpriteRenderer>().sprite.name;
    }

    public static int Count(AudioSource source, string clip)
    {
        return source.oneShots.FindAll(c => c.name == clip).Count;
    }
}
