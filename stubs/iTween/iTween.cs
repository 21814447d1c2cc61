// Replacement for the iTween tweening library, written from how the scripts call it: MoveTo, ScaleTo,
// RotateTo and ValueTo with iTween.Hash arguments (keys in any case), Stop, Pause, Resume and Count.
// A move, scale or rotate tween replaces the running one of its kind, unless it is identical to it.
// Each tween is a component on its object and advances with the frames; onupdate and oncomplete go by
// SendMessage to their target with the parameter as given.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four ease types exist in this stub, while iTween itself defines many more, such as
    /// easeInQuad.
    /// </summary>
    public enum EaseType { easeOutExpo, linear, spring, easeOutBounce }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Value }

    Kind kind;
    Hashtable args;
    Vector3 from, to;
    float fromValue, toValue;
    float duration, delay, elapsed;
    EaseType ease;
    LoopType loop;
    bool reverse, begun, paused;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Value);

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        args = Lower(args);
        if (kind != Kind.Value)
        {
            var running = target.GetComponents<iTween>().Where(t => t.kind == kind && !Engine.doomed.Contains(t)).ToList();
            // An identical tween issued again leaves the running one alone; other arguments replace it.
            if (running.Any(t => t.args.Count == args.Count && args.Keys.Cast<object>().All(k => t.args.ContainsKey(k) && Equals(t.args[k], args[k])))) return;
            foreach (var old in running) Destroy(old);
        }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // A speed argument is ignored in this stub, while iTween derives the time from it.
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // A string that names no ease type here throws from Enum.Parse, while iTween parses it
        // ignoring case and falls back to its default ease.
        tween.ease = args["easetype"] is EaseType e ? e : args["easetype"] is string s ? (EaseType)Enum.Parse(typeof(EaseType), s) : EaseType.easeOutExpo;
        // A looptype given as a string is ignored here and gives none, while iTween parses it.
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
        if (tween.delay <= 0) tween.Begin();
    }

    static Hashtable Lower(Hashtable args)
    {
        var table = new Hashtable();
        foreach (DictionaryEntry e in args) table[((string)e.Key).ToLowerInvariant()] = e.Value;
        return table;
    }

    void Begin()
    {
        begun = true;
        switch (kind)
        {
            // Only a Vector3 position is read here, always in world space, while iTween also takes
            // a Transform, separate x, y and z keys and an islocal flag.
            case Kind.Move: from = transform.position; to = (Vector3)args["position"]; break;
            case Kind.Scale: from = transform.localScale; to = (Vector3)args["scale"]; break;
            case Kind.Rotate:
                from = transform.eulerAngles;
                to = (Vector3)args["rotation"];
                for (int i = 0; i < 3; i++) to[i] = from[i] + Mathf.DeltaAngle(from[i], to[i]);
                break;
            case Kind.Value: fromValue = Convert.ToSingle(args["from"]); toValue = Convert.ToSingle(args["to"]); break;
        }
    }

    void Update()
    {
        if (paused) return;
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        Apply(reverse ? 1 - t : t);
        if (t < 1) return;
        Callback("oncomplete", "oncompletetarget", args["oncompleteparams"]);
        if (loop == LoopType.none) { Destroy(this); return; }
        elapsed = 0;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    void Apply(float t)
    {
        float k = Ease(t);
        switch (kind)
        {
            case Kind.Move: transform.position = from + (to - from) * k; break;
            case Kind.Scale: transform.localScale = from + (to - from) * k; break;
            case Kind.Rotate: transform.eulerAngles = from + (to - from) * k; break;
            case Kind.Value: Callback("onupdate", "onupdatetarget", fromValue + (toValue - fromValue) * k); break;
        }
    }

    void Callback(string nameKey, string targetKey, object param)
    {
        if (!(args[nameKey] is string method)) return;
        var target = args[targetKey] as GameObject ?? gameObject;
        if (target != null) target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.spring:
                return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + .984375f;
            default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }

    public static void Stop()
    {
        foreach (var t in FindObjectsOfType<iTween>()) Destroy(t);
    }
    public static void Stop(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) Destroy(t);
    }
    public static void Pause(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) t.paused = true;
    }
    public static void Resume(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) t.paused = false;
    }
    public static int Count(GameObject target) => target.GetComponents<iTween>().Length;
}
