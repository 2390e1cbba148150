// Stand-in for the iTween tween library: Hash, ScaleFrom, ScaleTo and MoveTo ("x"), with "time",
// "delay", "easeType" (easeOutBack, easeInBack, else linear) and the oncomplete message. A component
// on the tweened object moves the value each frame, sets the end value, sends the message and goes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable args;
    private bool moves;
    private Vector3 from;
    private Vector3 to;
    private float begin;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        Tween(target, args, false, end);
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Tween(target, args, false, (Vector3)args["scale"]); }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.position;
        Tween(target, args, true, new Vector3(Convert.ToSingle(args["x"]), p.y, p.z));
    }

    private static void Tween(GameObject target, Hashtable args, bool moves, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.moves = moves;
        tween.from = moves ? target.transform.position : target.transform.localScale;
        tween.to = to;
        tween.begin = Time.time + Number("delay");
        float Number(string key) { return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f; }
    }

    private void Update()
    {
        float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        if (Time.time < begin) return;
        float t = time <= 0 ? 1f : Math.Min(1f, (Time.time - begin) / time);
        // An easeType given as an iTween.EaseType value is not a string here and so eases
        // linearly, while iTween accepts that enum.
        Vector3 value = from + (to - from) * Ease(args["easeType"] as string, t);
        if (moves) transform.position = value; else transform.localScale = value;
        if (t < 1f) return;
        Destroy(this);
        string message = args["oncomplete"] as string;
        GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
        if (message != null) target.SendMessage(message, args["oncompleteparams"]);
    }

    private static float Ease(string type, float t)
    {
        const float s = 1.70158f;
        if (type == "easeOutBack") { t -= 1; return t * t * ((s + 1) * t + s) + 1; }
        if (type == "easeInBack") return t * t * ((s + 1) * t - s);
        return t;
    }
}
