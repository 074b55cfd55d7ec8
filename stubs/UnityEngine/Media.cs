// Stand-in for the Unity engine: animation, sound, loaded resources, sprites, text and the
// immediate-mode GUI. Not the engine: nothing is rendered or heard; each keeps the state that
// the game's scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }

    public class AnimationState
    {
        public int layer;
        internal float length;
    }

    /// <summary>
    /// Plays one named clip at a time; the host adds the clips with their lengths.
    /// </summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        string playing;
        float playedAt;

        public WrapMode wrapMode;

        public void AddClip(string clipName, float length)
        {
            AnimationState state = new AnimationState();
            state.length = length;
            clips[clipName] = state;
        }

        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState state;
                return clips.TryGetValue(clipName, out state) ? state : null;
            }
        }

        public void Play(string clipName)
        {
            if (clips.ContainsKey(clipName))
            {
                playing = clipName;
                playedAt = Time.timeSinceLevelLoad;
            }
        }

        public void CrossFade(string clipName, float fadeLength)
        {
            Play(clipName);
        }

        public bool isPlaying
        {
            get { return playing != null && (wrapMode == WrapMode.Loop || Time.timeSinceLevelLoad - playedAt < clips[playing].length); }
        }

        public bool IsPlaying(string clipName)
        {
            return isPlaying && playing == clipName;
        }
    }

    public class AudioClip : Object
    {
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        public float volume = 1;
        public bool loop;
        public float pitch = 1;
        public bool isPlaying;

        /// <summary>
        /// Every clip played with PlayOneShot, the last one at the end, for the host to read.
        /// </summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { oneShots.Add(oneShot); }
    }

    public static class Resources
    {
        /// <summary>
        /// A new object of that type named after the path when a file of that path, with any
        /// extension, lies in the Resources folder beside the program; else null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0)
            {
                return null;
            }
            Object loaded = (Object)Activator.CreateInstance(systemTypeInstance);
            loaded.name = path;
            return loaded;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    /// <summary>
    /// Labels and buttons add their text to what the last frame drew, so the host can print the
    /// screen as text; a button is clicked in the frame in which the left button is released
    /// inside it.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static int depth;
        public static readonly List<string> drawn = new List<string>();

        public static void Label(Rect position, string text)
        {
            drawn.Add(text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("[" + text + "]");
            Vector3 mouse = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }
    }
}
