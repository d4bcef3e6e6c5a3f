// Stand-in for iTween (tweening by hashtable): each call adds a tween to the target that moves, rotates
// or shakes it over its time, eased by its easetype (linear where none is given), then sends oncomplete
// to oncompletetarget.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutExpo, easeInOutBack }

    enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, Shake }

    Kind kind;
    EaseType ease;
    Dictionary<string, object> args;
    float delay, time = 1f, elapsed, applied, pathLength;
    bool begun, pingPong, forward = true;
    Vector3 start, end;
    List<Vector3> points;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.MoveTo, args); }
    public static void MoveBy(GameObject target, Hashtable args) { Add(target, Kind.MoveBy, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Add(target, Kind.RotateTo, args); }
    public static void RotateBy(GameObject target, Hashtable args) { Add(target, Kind.RotateBy, args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Add(target, Kind.Shake, args); }

    static void Add(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString().ToLowerInvariant(), e => e.Value);
        tween.delay = tween.Number("delay", 0);
        // Without an easetype this stub eases linearly, unlike iTween, whose default is
        // easeOutExpo. Only the three listed ease names parse here; any other name throws.
        tween.ease = tween.args.TryGetValue("easetype", out object ease) ? (EaseType)Enum.Parse(typeof(EaseType), ease.ToString()) : EaseType.linear;
        // Only pingPong loops here; iTween's loop looptype, which restarts from the beginning, is
        // treated as no loop.
        tween.pingPong = string.Equals(tween.args.GetValueOrDefault("looptype")?.ToString(), "pingPong", StringComparison.OrdinalIgnoreCase);
    }

    float Number(string key, float fallback)
    {
        return args.TryGetValue(key, out object v) ? Convert.ToSingle(v) : fallback;
    }

    Vector3 Axes(Vector3 fallback)
    {
        return new Vector3(Number("x", fallback.x), Number("y", fallback.y), Number("z", fallback.z));
    }

    /// <summary>Start values are read when the tween begins, after its delay.</summary>
    void Begin()
    {
        begun = true;
        time = Number("time", 1f);
        switch (kind)
        {
            case Kind.MoveTo:
                start = transform.position;
                points = new List<Vector3> { start };
                if (args.TryGetValue("path", out object path))
                    points.AddRange(((Transform[])path).Select(t => t.position).Skip(args.GetValueOrDefault("movetopath") is false ? 1 : 0));
                else points.Add(args.TryGetValue("position", out object p) ? (Vector3)p : Axes(start));
                for (int i = 0; i + 1 < points.Count; i++) pathLength += Vector3.Distance(points[i], points[i + 1]);
                if (args.ContainsKey("speed")) time = pathLength / Number("speed", 1f);
                break;
            case Kind.MoveBy:
                end = Axes(Vector3.zero);
                break;
            case Kind.RotateTo:
                start = transform.eulerAngles;
                end = Axes(start);
                break;
            case Kind.RotateBy:
                end = Axes(Vector3.zero) * 360f;
                break;
            case Kind.Shake:
                start = transform.position;
                end = Axes(Vector3.zero);
                break;
        }
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(forward ? t : 1f - t));
        if (elapsed < time) return;
        if (pingPong)
        {
            elapsed = 0;
            forward = !forward;
            return;
        }
        if (kind == Kind.Shake) transform.position = start;
        Destroy(this);
        string message = args.GetValueOrDefault("oncomplete") as string;
        if (message != null)
        {
            GameObject target = args.GetValueOrDefault("oncompletetarget") as GameObject ?? gameObject;
            target.SendMessage(message, args.GetValueOrDefault("oncompleteparams"), SendMessageOptions.DontRequireReceiver);
        }
    }

    void Apply(float t)
    {
        switch (kind)
        {
            case Kind.MoveTo:
                transform.position = Along(t * pathLength);
                break;
            case Kind.MoveBy:
                Vector3 move = end * (t - applied);
                transform.Translate(move.x, move.y, move.z);
                break;
            case Kind.RotateTo:
                transform.eulerAngles = new Vector3(Turn(start.x, end.x, t), Turn(start.y, end.y, t), Turn(start.z, end.z, t));
                break;
            case Kind.RotateBy:
                Vector3 turn = end * (t - applied);
                transform.Rotate(turn.x, turn.y, turn.z);
                break;
            case Kind.Shake:
                Vector3 s = end * (1f - t);
                transform.position = start + new Vector3(UnityEngine.Random.Range(-s.x, s.x), UnityEngine.Random.Range(-s.y, s.y), UnityEngine.Random.Range(-s.z, s.z));
                break;
        }
        applied = t;
    }

    /// <summary>The share of the way covered at progress t (0 to 1), by the standard easing equations.</summary>
    float Ease(float t)
    {
        if (t <= 0f || t >= 1f || ease == EaseType.linear) return t;
        if (ease == EaseType.easeInOutExpo)
            return t < 0.5f ? (float)Math.Pow(2, 20f * t - 10f) / 2f : (2f - (float)Math.Pow(2, 10f - 20f * t)) / 2f;
        const float s = 1.70158f * 1.525f;
        t *= 2f;
        if (t < 1f) return t * t * ((s + 1f) * t - s) / 2f;
        t -= 2f;
        return (t * t * ((s + 1f) * t + s) + 2f) / 2f;
    }

    /// <summary>
    /// A path is followed as straight segments between its points, whereas iTween moves along a
    /// curved spline through them.
    /// </summary>
    Vector3 Along(float distance)
    {
        for (int i = 0; i + 1 < points.Count; i++)
        {
            float segment = Vector3.Distance(points[i], points[i + 1]);
            if (distance <= segment && segment > 0) return Vector3.Lerp(points[i], points[i + 1], distance / segment);
            distance -= segment;
        }
        return points[points.Count - 1];
    }

    /// <summary>The angle between from and to along the shorter way round.</summary>
    static float Turn(float from, float to, float t)
    {
        float delta = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + delta * t;
    }
}
