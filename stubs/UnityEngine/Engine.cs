// Stand-in for the Unity engine: the player loop, time, input, screen, application, saved
// settings and the device services. Not the engine; only what the game's scripts call, and the
// host's side: Engine.PlayFrame plays one frame, Engine.Clear clears the scene, and the host sets
// the input, the screen, the platform and the loaded level.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        internal static int frame;

        /// <summary>
        /// One frame in the engine's order: Start where not yet run, Update, coroutines, OnGUI;
        /// then time moves on by a fixed step, scaled.
        /// </summary>
        public static void PlayFrame()
        {
            frame++;
            foreach (MonoBehaviour script in Running())
            {
                if (!script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Messages.Call(script, "Start", null);
                }
            }
            Pass("Update");
            Coroutine.StepAll();
            GUI.drawn.Clear();
            Pass("OnGUI");
            Input.EndFrame();
            Time.deltaTime = step * Time.timeScale;
            Time.sinceLevelLoad += Time.deltaTime;
            Time.timeSinceLevelLoad = (float)Time.sinceLevelLoad;
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour script in Running())
            {
                if (script.started && script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Messages.Call(script, message, null);
                }
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in GameObject.all.ToArray())
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component component in g.components)
                    {
                        if (component is MonoBehaviour)
                        {
                            scripts.Add((MonoBehaviour)component);
                        }
                    }
                }
            }
            return scripts;
        }

        /// <summary>
        /// Clears the scene, coroutines, time, input, screen, platform, level and saved settings.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all)
            {
                g.destroyed = true;
            }
            GameObject.all.Clear();
            Coroutine.running.Clear();
            Time.timeScale = 1;
            Time.deltaTime = step;
            Time.sinceLevelLoad = 0;
            Time.timeSinceLevelLoad = 0;
            Input.mousePosition = Vector3.zero;
            Input.mouseHeld = false;
            Input.touches.Clear();
            Input.keysHeld.Clear();
            Input.acceleration = Vector3.zero;
            Input.EndFrame();
            Screen.width = 800;
            Screen.height = 480;
            Application.platform = RuntimePlatform.WindowsEditor;
            Application.loadedLevel = 0;
            Application.levelAsked = -1;
            Social.leaderboardShown = 0;
            GUI.drawn.Clear();
            PlayerPrefs.DeleteAll();
        }
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        MonoBehaviour owner;
        string name;
        IEnumerator routine;
        float resumeAt;
        int lastFrame;

        internal static Coroutine Begin(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = owner;
            coroutine.name = name;
            coroutine.routine = routine;
            running.Add(coroutine);
            coroutine.Resume(Engine.frame);
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            running.RemoveAll(c => c.owner == owner && c.name == name);
        }

        /// <summary>
        /// Runs the routine to its next yield: null waits a frame, WaitForSeconds scaled time.
        /// </summary>
        void Resume(int now)
        {
            lastFrame = now;
            if (!routine.MoveNext())
            {
                running.Remove(this);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Time.timeSinceLevelLoad + (wait == null ? 0 : wait.seconds);
        }

        internal static void StepAll()
        {
            int now = Engine.frame;
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    running.Remove(c);
                }
                else if (running.Contains(c) && c.lastFrame != now && Time.timeSinceLevelLoad >= c.resumeAt)
                {
                    c.Resume(now);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime = Engine.step;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad;

        // Kept in double so that long runs don't drift, as the engine keeps its clock.
        internal static double sinceLevelLoad;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by the host before a frame: mouse position and left button, keys held, touches and
    /// acceleration. Down and Up are true only in the frame in which the state changed.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static Vector3 acceleration;
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static bool mouseWasHeld;
        static readonly HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

        internal static void EndFrame()
        {
            mouseWasHeld = mouseHeld;
            keysWereHeld.Clear();
            keysWereHeld.UnionWith(keysHeld);
        }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseHeld && !mouseWasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseHeld && mouseWasHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysHeld.Contains(key) && !keysWereHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keysHeld.Contains(key) && keysWereHeld.Contains(key);
        }
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        Landscape = 3
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
        public static ScreenOrientation orientation;
    }

    /// <summary>
    /// The platforms that the scripts name, with the engine's numbers.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int loadedLevel;

        /// <summary>
        /// The level that LoadLevel last asked for, read by the host; -1 when none was.
        /// </summary>
        public static int levelAsked = -1;

        public static void LoadLevel(int index)
        {
            levelAsked = index;
        }
    }

    /// <summary>
    /// Saved settings, in memory, with the engine's defaults.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// A plain stand-in: there is no device to vibrate.
    /// </summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    /// <summary>
    /// A plain stand-in for the sign-in service: it only counts the requests to show the
    /// leaderboard.
    /// </summary>
    public static class Social
    {
        public static int leaderboardShown;

        public static void ShowLeaderboardUI()
        {
            leaderboardShown++;
        }
    }
}
