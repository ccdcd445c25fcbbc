// Stand-in for the iTween asset: a small tween of its own, a component that scales or shakes
// its object's transform frame by frame (linear, whatever the ease type).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

    public enum EaseType { easeOutElastic, easeInOutElastic }

    Vector3 from, to;
    float time, delay, elapsed;
    bool shake, running;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, false);

    public static void ShakeScale(GameObject target, Hashtable args) => Add(target, args, true);

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
            tween.enabled = false;
    }

    static void Add(GameObject target, Hashtable args, bool shake)
    {
        var tween = target.AddComponent<iTween>();
        tween.shake = shake;
        tween.to = new Vector3((float)args["x"], (float)args["y"], (float)args["z"]);
        tween.time = (float)args["time"];
        tween.delay = args["delay"] as float? ?? 0f;
    }

    // ScaleTo moves the scale to its target; ShakeScale jitters it by up to its amount, less
    // and less, and puts it back at the end.
    void Update()
    {
        if ((delay -= Time.deltaTime) > 0)
            return;
        if (!running)
        {
            running = true;
            from = transform.localScale;
        }
        float k = Math.Min((elapsed += Time.deltaTime) / time, 1);
        if (shake)
            transform.localScale = k < 1 ? from + to * ((1 - k) * (float)Math.Sin(elapsed * 40)) : from;
        else
            transform.localScale = from + (to - from) * k;
        enabled = k < 1;
    }
}
