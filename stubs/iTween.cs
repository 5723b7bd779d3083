// Stand-in for the iTween tween plug-in: a small working replacement with only the members the
// game calls. A tween is a component on its object that the engine updates each frame on scaled
// time; MoveTo moves the object at a speed with an ease-in-out-quad curve, ScaleTo with pingPong
// swings its scale until it is stopped.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutQuad }
    public enum LoopType { pingPong }

    static readonly List<iTween> running = new List<iTween>();

    bool scaling, looping, begun;
    float delay, speed, time, elapsed;
    Vector3 from, to;

    void Awake()
    {
        running.Add(this);
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Number(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0;
    }

    /// <summary>Moves the object to "position" at "speed" units a second after "delay"; replaces a MoveTo running on it.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            if (!tween.scaling)
                Destroy(tween);
        iTween move = target.AddComponent<iTween>();
        move.delay = Number(args, "delay");
        move.speed = Number(args, "speed");
        move.to = (Vector3)args["position"];
    }

    /// <summary>Scales the object to "scale" in "time" seconds, back and forth with a pingPong "looptype".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween scale = target.AddComponent<iTween>();
        scale.scaling = true;
        scale.delay = Number(args, "delay");
        scale.time = Number(args, "time");
        scale.to = (Vector3)args["scale"];
        scale.looping = args.Contains("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
    }

    /// <summary>Removes the object's tweens, leaving it where it is.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
            return;
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    public static void Stop()
    {
        foreach (iTween tween in running.ToArray())
            Destroy(tween);
        running.Clear();
    }

    /// <summary>The tweens running in the scene.</summary>
    public static int Count()
    {
        running.RemoveAll(tween => tween == null);
        return running.Count;
    }

    static float EaseInOutQuad(float t)
    {
        return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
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
            from = scaling ? transform.localScale : transform.position;
            if (!scaling)
                time = speed > 0 ? (float)Math.Sqrt(Sq(to - from)) / speed : 0;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? elapsed / time : 1;
        if (looping)
        {
            int swing = (int)Math.Floor(t);
            t -= swing;
            if (swing % 2 == 1)
                t = 1 - t;
        }
        else if (t >= 1)
            t = 1;
        Vector3 now = from + (to - from) * EaseInOutQuad(t);
        if (scaling)
            transform.localScale = now;
        else
            transform.position = now;
        if (t >= 1 && !looping)
            Destroy(this);
    }

    static float Sq(Vector3 v)
    {
        return v.x * v.x + v.y * v.y + v.z * v.z;
    }
}
