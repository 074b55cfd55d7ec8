// A small working replacement for the iTween animation plug-in, written from the game's calls:
// MoveTo (position x), FadeTo (renderer alpha), ShakePosition and ShakeRotation, with delays,
// easing, looping and "oncomplete" messages. Each tween is a component on its target, stepped
// every frame on scaled time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch adds one iTween component per call. On the first frame after its delay, the component
/// records where its target starts. Each frame after that it moves toward the target value by the
/// eased share of elapsed time. At the end it either loops by resetting elapsed, or removes itself
/// and sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop
    }

    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInOutBack
    }

    static readonly System.Random random = new System.Random();

    string kind;
    Hashtable args;
    float delay, duration, elapsed, from, to;
    bool begun;
    EaseType ease;
    Vector3 startPosition;
    Quaternion startRotation;

    /// <summary>
    /// The key and value pairs as a table whose keys are read without regard to case.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    /// <summary>
    /// A fade already running on the target takes the new arguments and goes on from where it is.
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        foreach (iTween tween in target.GetComponentsInChildren<iTween>())
        {
            if (tween.gameObject == target && tween.kind == "fade")
            {
                tween.Configure(args);
                return;
            }
        }
        Launch(target, "fade", args);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, "shakePosition", args);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, "shakeRotation", args);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.Configure(args);
        tween.delay = Number(args, "delay", 0);
    }

    void Configure(Hashtable args)
    {
        this.args = args;
        duration = Number(args, "time", 1);
        // A move reads only x and ignores y and z, unlike iTween, which moves on every axis it is
        // given.
        to = Number(args, kind == "fade" ? "alpha" : "x", 0);
        object easeType = args["easetype"];
        // With no easetype the tween is linear here, unlike iTween, whose default ease is
        // easeOutExpo.
        ease = easeType == null ? EaseType.linear : (EaseType)Enum.Parse(typeof(EaseType), easeType.ToString());
    }

    static float Number(Hashtable args, string key, float absent)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : absent;
    }

    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!begun)
        {
            begun = true;
            startPosition = transform.position;
            startRotation = transform.rotation;
            from = kind == "fade" ? renderer.material.color.a : startPosition.x;
        }
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
        Apply(t);
        if (t < 1f)
        {
            return;
        }
        object loopType = args["looptype"];
        if (loopType != null && loopType.ToString() == "loop")
        {
            elapsed = 0;
            return;
        }
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"]);
        }
    }

    void Apply(float t)
    {
        float value = from + (to - from) * Ease(t);
        if (kind == "move")
        {
            Vector3 position = transform.position;
            position.x = value;
            transform.position = position;
        }
        else if (kind == "fade")
        {
            Color color = renderer.material.color;
            color.a = value;
            renderer.material.color = color;
        }
        else if (kind == "shakePosition")
        {
            transform.position = t < 1f ? startPosition + new Vector3(Shake("x"), Shake("y"), 0) : startPosition;
        }
        else
        {
            transform.rotation = t < 1f ? startRotation * Quaternion.Euler(Shake("x"), Shake("y"), 0) : startRotation;
        }
    }

    float Shake(string key)
    {
        return Number(args, key, 0) * (float)(random.NextDouble() * 2 - 1);
    }

    float Ease(float t)
    {
        if (ease == EaseType.easeOutBack)
        {
            const float s = 1.70158f;
            float u = t - 1;
            return u * u * ((s + 1) * u + s) + 1;
        }
        if (ease == EaseType.easeInOutBack)
        {
            const float s = 1.70158f * 1.525f;
            float u = t * 2;
            if (u < 1)
            {
                return 0.5f * (u * u * ((s + 1) * u - s));
            }
            u -= 2;
            return 0.5f * (u * u * ((s + 1) * u + s) + 2);
        }
        return t;
    }
}
