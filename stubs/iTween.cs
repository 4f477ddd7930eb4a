// Replacement for iTween (the tweening library), written from the scripts' calls: each tween is an
// iTween component on its object that runs over game time in the engine's frames and ends at its
// target; onupdate and oncomplete reach the object by SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeInBack }

    Hashtable args;
    Action<float> apply;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale, to = Scale(from, args);
        Add(target, args, k => target.transform.localScale = from + (to - from) * k);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localScale, from = Scale(to, args);
        target.transform.localScale = from;
        Add(target, args, k => target.transform.localScale = from + (to - from) * k);
    }

    /// <summary>Fades the alpha of the object's material colour.</summary>
    public static void FadeTo(GameObject target, float alpha, float time)
    {
        Renderer renderer = target.GetComponent<Renderer>();
        float from = renderer.material.color.a;
        Add(target, Hash("time", time), k => renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, from + (alpha - from) * k));
    }

    /// <summary>Sends each step's value from "from" to "to" to the object's "onupdate" method.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
        Add(target, args, k =>
        {
            if (args.ContainsKey("onupdate")) target.SendMessage((string)args["onupdate"], from + (to - from) * k);
        });
    }

    public static void Stop(GameObject target, bool includechildren)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToArray()) Destroy(tween);
        if (includechildren)
            foreach (Transform child in target.transform.children.ToArray()) Stop(child.gameObject, true);
    }

    public static int Count(GameObject target)
    {
        return target.components.OfType<iTween>().Count();
    }

    static Vector3 Scale(Vector3 scale, Hashtable args)
    {
        if (args.ContainsKey("scale")) return (Vector3)args["scale"];
        if (args.ContainsKey("x")) scale.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) scale.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) scale.z = Convert.ToSingle(args["z"]);
        return scale;
    }

    static void Add(GameObject target, Hashtable args, Action<float> apply)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.apply = apply;
    }

    void Update()
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        elapsed += Time.deltaTime;
        float p = time > 0 ? Math.Min(elapsed / time, 1) : 1;
        // Unlike iTween, where an absent "easetype" gives easeOutExpo, this stub falls back to
        // linear.
        apply(Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear, p));
        if (p < 1) return;
        Destroy(this);
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
    }

    static float Ease(EaseType type, float p)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeOutBack:
                p -= 1;
                return p * p * ((s + 1) * p + s) + 1;
            case EaseType.easeInBack:
                return p * p * ((s + 1) * p - s);
            default:
                return p;
        }
    }
}
