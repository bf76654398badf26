// Small working replacement for iTween, the tweening library: MoveBy with "y", "time",
// looptype "pingpong" and easetype easeInOutSine moves the object up and back, frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutSine }

    Vector3 start;
    float y, time, elapsed;
    bool pingpong;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target by "y" over "time" seconds from where it stands now.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.start = target.transform.position;
        tween.y = Convert.ToSingle(args["y"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.pingpong = "pingpong".Equals(args["looptype"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float phase = pingpong ? elapsed / time % 2f : Math.Min(elapsed / time, 1f);
        float t = phase > 1f ? 2f - phase : phase;
        float eased = -(MathF.Cos(MathF.PI * t) - 1f) / 2f;
        transform.position = start + new Vector3(0, y * eased, 0);
    }
}
