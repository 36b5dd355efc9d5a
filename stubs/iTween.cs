// A small working replacement for the iTween tweening library. Each tween is a component on its target that runs
// in real seconds, starts after its delay from the value standing then, and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float time, delay, clock;
    System.Func<System.Action<float>> begin;
    System.Action<float> step;

    void Update()
    {
        // This uses unscaled time, unlike iTween, whose tweens follow Time.timeScale by default.
        clock += Time.unscaledDeltaTime;
        if (clock < delay) return;
        step = step ?? begin();
        // Progress is linear for every tween, unlike iTween, whose default ease is easeOutExpo.
        float progress = System.Math.Min(1, (clock - delay) / time);
        step(progress);
        if (progress == 1) Destroy(this);
    }

    static void Add(GameObject target, float time, object delay, System.Func<System.Action<float>> begin)
    {
        var tween = target.AddComponent<iTween>();
        tween.time = time;
        tween.delay = delay as float? ?? 0;
        tween.begin = begin;
    }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        var source = (AudioSource)args["audiosource"];
        float pitch = (float)args["pitch"];
        Add(target, (float)args["time"], args["delay"], () => { float from = source.pitch; return t => source.pitch = from + (pitch - from) * t; });
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        var material = target.GetComponent<Renderer>().material;
        Add(target, time, 0, () => { var from = material.color; return t => material.color = from * (1 - t) + color * t; });
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Add(target, time, 0, () => { var from = target.transform.position; return t => target.transform.position = from + (position - from) * t; });
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var amount = (Vector3)args["amount"];
        Add(target, (float)args["time"], args["delay"], () =>
        {
            var from = target.transform.position;
            return t => target.transform.position = t < 1 ? from + amount * Random.Range(-1f, 1f) : from;
        });
    }
}
