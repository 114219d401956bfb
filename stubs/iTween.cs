// Stand-in for the third-party iTween script: only ScaleTo, Hash and the ease that the game's
// scripts use. The tween lives on its target as a component; a new ScaleTo on the same target
// takes over from the one running.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutExpo
    }

    Vector3 from, to;
    float time, elapsed;
    string oncomplete;
    bool running;

    /// <summary>Pairs of key and value.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Scales the target to "scale" over "time" seconds, then sends it "oncomplete".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (!tween)
            tween = target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = (Vector3)args["scale"];
        tween.time = (float)args["time"];
        tween.oncomplete = args["oncomplete"] as string;
        tween.elapsed = 0;
        tween.running = true;
    }

    void Update()
    {
        if (!running)
            return;
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, 1);
        transform.localScale = from + (to - from) * EaseInOutExpo(t);
        if (t < 1)
            return;
        running = false;
        if (oncomplete != null)
            gameObject.SendMessage(oncomplete);
    }

    // Slow at both ends: the first half climbs as 2^(20t - 10) / 2, the second half mirrors it.
    static float EaseInOutExpo(float t)
    {
        if (t >= 1)
            return 1;
        return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
    }
}
