// Stand-in for the LeanTween tweening library: each tween moves its target linearly over its time
// on the engine's frames, then calls its onComplete; a looping tween runs until it is cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeOutBack, easeInBack, easeOutBounce, punch, once, clamp, pingPong, animationCurve }

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float passed;
    internal bool begun;
    internal int loops = 1;
    internal bool pingPong;
    internal Action<float> apply;
    internal Action begin;
    internal Action onComplete;

    public int id { get; internal set; }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopType(LeanTweenType type)
    {
        if (type != LeanTweenType.once) loops = -1;
        pingPong = type == LeanTweenType.pingPong;
        return this;
    }

    public LTDescr setLoopCount(int count)
    {
        loops = count == 0 ? -1 : count;
        return this;
    }

    public LTDescr setLoopPingPong(int count)
    {
        pingPong = true;
        loops = count <= 0 || count == int.MaxValue ? -1 : count * 2;
        return this;
    }

    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }

    public LTDescr setRepeat(int count)
    {
        loops = count;
        return this;
    }

    /// <summary>
    /// Ignored in this stub, so the object keeps its rotation, while LeanTween turns the object to
    /// face its direction along the path when this is true.
    /// </summary>
    public LTDescr setOrientToPath(bool doesOrient) { return this; }

    /// <summary>
    /// This and the next two ease setters do nothing here, so every tween stays linear, unlike
    /// LeanTween, which applies the named punch, bounce or shake curve.
    /// </summary>
    public LTDescr setEasePunch() { return this; }

    public LTDescr setEaseOutBounce() { return this; }

    public LTDescr setEaseShake() { return this; }

    /// <summary>Advances the tween by one frame; true once it has ended.</summary>
    internal bool Step(float dt)
    {
        if (target == null) return true;
        passed += dt;
        if (!begun) { begun = true; begin?.Invoke(); }
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        apply(ratio);
        if (ratio < 1f) return false;
        if (loops > 0) loops--;
        if (loops == 0)
        {
            onComplete?.Invoke();
            return true;
        }
        passed = 0f;
        if (pingPong) { Action<float> forward = apply; apply = r => forward(1f - r); }
        return false;
    }
}

public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts) { this.pts = pts; }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;
    static int nextId;

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            bool ended;
            try
            {
                ended = d.Step(Time.deltaTime);
            }
            catch (Exception e)
            {
                Engine.Log(e);
                ended = true;
            }
            if (ended) tweens.Remove(d);
        }
    }

    static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
    {
        if (runner == null)
        {
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr { target = target, time = time, begin = begin, apply = apply, id = ++nextId };
        tweens.Add(d);
        return d;
    }

    public static void cancel(GameObject target) { tweens.RemoveAll(d => d.target == target); }

    /// <summary>
    /// callOnComplete is ignored in this stub: the target's tweens are removed without calling
    /// their onComplete. LeanTween calls onComplete when the flag is true.
    /// </summary>
    public static void cancel(GameObject target, bool callOnComplete) { cancel(target); }

    public static void cancel(RectTransform target) { cancel(target.gameObject); }

    public static void cancel(int id) { tweens.RemoveAll(d => d.id == id); }

    public static void cancelAll() { tweens.Clear(); }

    public static LTDescr scale(GameObject target, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(target, time, () => from = target.transform.localScale, r => target.transform.localScale = Vector3.Lerp(from, to, r));
    }

    public static LTDescr scale(RectTransform target, Vector3 to, float time) { return scale(target.gameObject, to, time); }

    public static LTDescr moveLocal(GameObject target, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(target, time, () => from = target.transform.localPosition, r => target.transform.localPosition = Vector3.Lerp(from, to, r));
    }

    /// <summary>Moves along the path's points, one stretch after another.</summary>
    public static LTDescr moveLocal(GameObject target, Vector3[] path, float time)
    {
        // LeanTween reads these points as cubic Bezier groups of four. This stub instead moves in
        // straight stretches through every point, giving each stretch an equal share of the time:
        // with 3 points, the first stretch takes ratios 0 to 0.5 and the second 0.5 to 1.
        return Add(target, time, null, r =>
        {
            if (path.Length == 0) return;
            float at = r * (path.Length - 1);
            int i = Mathf.Min(Mathf.FloorToInt(at), path.Length - 1);
            target.transform.localPosition = i >= path.Length - 1 ? path[i] : Vector3.Lerp(path[i], path[i + 1], at - i);
        });
    }

    /// <summary>
    /// LeanTween moves along a smooth spline built from the points. Here it is the same
    /// straight-stretch path as moveLocal with a path.
    /// </summary>
    public static LTDescr moveSplineLocal(GameObject target, Vector3[] path, float time) { return moveLocal(target, path, time); }

    public static LTDescr moveLocalX(GameObject target, float to, float time)
    {
        float from = 0f;
        return Add(target, time, () => from = target.transform.localPosition.x, r =>
        {
            Vector3 p = target.transform.localPosition;
            target.transform.localPosition = new Vector3(Mathf.Lerp(from, to, r), p.y, p.z);
        });
    }

    public static LTDescr moveLocalY(GameObject target, float to, float time)
    {
        float from = 0f;
        return Add(target, time, () => from = target.transform.localPosition.y, r =>
        {
            Vector3 p = target.transform.localPosition;
            target.transform.localPosition = new Vector3(p.x, Mathf.Lerp(from, to, r), p.z);
        });
    }

    public static LTDescr rotateAroundLocal(GameObject target, Vector3 axis, float degrees, float time)
    {
        Quaternion from = Quaternion.identity;
        return Add(target, time, () => from = target.transform.localRotation,
            r => target.transform.localRotation = from * Quaternion.Euler(axis * (degrees * r)));
    }

    public static LTDescr rotateZ(GameObject target, float to, float time)
    {
        float from = 0f;
        return Add(target, time, () => from = target.transform.localEulerAngles.z, r =>
        {
            Vector3 e = target.transform.localEulerAngles;
            target.transform.localEulerAngles = new Vector3(e.x, e.y, Mathf.Lerp(from, to, r));
        });
    }

    public static LTDescr alpha(GameObject target, float to, float time)
    {
        Graphic[] graphics = target.GetComponents<Graphic>();
        float[] from = new float[graphics.Length];
        return Add(target, time, () => { for (int i = 0; i < graphics.Length; i++) from[i] = graphics[i].color.a; }, r =>
        {
            for (int i = 0; i < graphics.Length; i++) graphics[i].color.a = Mathf.Lerp(from[i], to, r);
        });
    }

    public static LTDescr alpha(RectTransform target, float to, float time) { return alpha(target.gameObject, to, time); }

    public static LTDescr color(RectTransform target, Color to, float time)
    {
        Graphic graphic = target.GetComponent<Graphic>();
        Color from = Color.white;
        return Add(target.gameObject, time, () => from = graphic != null ? graphic.color : from, r =>
        {
            if (graphic != null) graphic.color = Color.Lerp(from, to, r);
        });
    }
}
