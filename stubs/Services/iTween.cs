// Stand-in for the iTween animation library. A tween puts an iTween component on its object for its
// delay plus time (a looping one until Stop), then leaves the object at the end value and removes the
// component: To tweens at the target, By tweens scaled or turned by the amount, From and Punch tweens
// where the object was. Fades change nothing, as nothing here is drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuart, easeInOutExpo }
    public enum LoopType { none, loop, pingPong }

    Action<Transform> finish;
    float elapsed, length;
    bool loops;

    /// <summary>Keys are read without regard to case, so "easeType" and "easetype" are one key.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, t =>
        {
            bool local = args["islocal"] is bool b && b;
            var p = local ? t.localPosition : t.position;
            if (args["position"] is Transform to) p = local ? to.localPosition : to.position;
            else if (args["position"] is Vector3 v) p = v;
            p = Axes(args, p);
            if (local) t.localPosition = p; else t.position = p;
        });
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, t => t.localScale = Axes(args, t.localScale)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, t => t.localEulerAngles = Axes(args, t.localEulerAngles)); }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, args, t => t.localScale = new Vector3(t.localScale.x * Get(args, "x", 1), t.localScale.y * Get(args, "y", 1), t.localScale.z * Get(args, "z", 1)));
    }

    /// <summary>The amounts are whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, t => t.localEulerAngles = t.localEulerAngles + new Vector3(Get(args, "x", 0) * 360, Get(args, "y", 0) * 360, Get(args, "z", 0) * 360));
    }

    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, null); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, null); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, null); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, null); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, null); }

    public static void Stop(GameObject target)
    {
        for (var tween = target.GetComponent<iTween>(); tween; tween = target.GetComponent<iTween>()) Destroy(tween);
    }

    static void Launch(GameObject target, Hashtable args, Action<Transform> finish)
    {
        var tween = target.AddComponent<iTween>();
        tween.finish = finish;
        tween.length = Get(args, "delay", 0) + Get(args, "time", 1);
        tween.loops = args["looptype"] is LoopType loop && loop != LoopType.none;
    }

    static float Get(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    static Vector3 Axes(Hashtable args, Vector3 v) { return new Vector3(Get(args, "x", v.x), Get(args, "y", v.y), Get(args, "z", v.z)); }

    void Update()
    {
        if (loops) return;
        elapsed += Time.deltaTime;
        if (elapsed + 0.0001f < length) return;
        finish?.Invoke(transform);
        Destroy(this);
    }
}
