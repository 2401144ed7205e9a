// Stand-in for LeanTween: LeanTween.value tweens a Vector3 over frames of the engine stand-in,
// calling back with each value; setLoopClamp restarts it from the start value each cycle.
using System;
using UnityEngine;

public class LTDescr : MonoBehaviour
{
    internal Action<Vector3> callback;
    public Vector3 from, to;
    public float time, passed;
    public bool loopClamp;

    public LTDescr setLoopClamp()
    {
        loopClamp = true;
        return this;
    }

    void Update()
    {
        passed += Time.deltaTime;
        if (loopClamp && passed > time) passed -= time;
        callback(Vector3.Lerp(from, to, time > 0f ? passed / time : 1f));
        if (!loopClamp && passed >= time) Destroy(this);
    }
}

public static class LeanTween
{
    public static LTDescr value(GameObject gameObject, Action<Vector3> callback, Vector3 from, Vector3 to, float time)
    {
        LTDescr tween = gameObject.AddComponent<LTDescr>();
        tween.callback = callback;
        tween.from = from;
        tween.to = to;
        tween.time = time;
        return tween;
    }
}
