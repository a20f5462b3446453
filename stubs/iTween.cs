// Small working replacement for the iTween animation add-on: moves or scales a transform to a
// target over time, eased, in real or in scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutBack, easeInQuint, easeOutQuint }

    bool scale;
    Vector3 from;
    Vector3 to;
    float start;
    float time;
    bool realTime;
    EaseType? easeType;

    /// <summary>
    /// Pairs of name and value.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, true, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, true, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
    }

    /// <summary>
    /// A new tween replaces one of the same kind that still runs on the object.
    /// </summary>
    static void Launch(GameObject target, bool scale, Hashtable args)
    {
        foreach (Component component in target.components.ToArray())
        {
            iTween running = component as iTween;
            if (running != null && running.scale == scale)
                Destroy(running);
        }

        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.from = tween.Current;
        tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
        tween.time = Number(args, "time", 1);
        tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.start = tween.Now;
        if (args.ContainsKey("easetype"))
            tween.easeType = (EaseType)args["easetype"];
        tween.Update();
    }

    static float Number(Hashtable args, string name, float otherwise)
    {
        return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : otherwise;
    }

    float Now { get { return realTime ? Time.realtimeSinceStartup : Time.time; } }

    Vector3 Current
    {
        get { return scale ? transform.localScale : transform.position; }
        set
        {
            if (scale)
                transform.localScale = value;
            else
                transform.position = value;
        }
    }

    void Update()
    {
        float t = time <= 0 ? 1 : (Now - start) / time;
        if (t >= 1)
        {
            Current = to;
            Destroy(this);
        }
        else
            Current = from + (to - from) * Ease(t);
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInQuint:
                return t * t * t * t * t;
            case EaseType.easeOutQuint:
                t -= 1;
                return t * t * t * t * t + 1;
            // An unset ease type moves linearly in this stub, unlike iTween, whose default is
            // easeOutExpo.
            default:
                return t;
        }
    }
}
