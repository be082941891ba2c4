// Stand-in for the iTween tweening plug-in: ScaleTo, ShakePosition and FadeTo run linearly over their time on the object, then the tween removes itself.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One running tween on its object; the static calls start them.</summary>
public class iTween : MonoBehaviour
{
    enum Kind { Scale, Shake, Fade }

    Kind kind;
    Vector3 from, to;
    float fromAlpha, toAlpha, duration, elapsed;
    Graphic graphic;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = Add(target, Kind.Scale, Get(args, "time", 1f));
        var s = target.transform.localScale;
        tween.from = s;
        // The "z" key is ignored and z keeps its current value, unlike iTween, whose ScaleTo also
        // accepts z. Keys such as easetype, delay and oncomplete are not read here either.
        tween.to = new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), s.z);
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        var tween = Add(target, Kind.Shake, time);
        tween.from = target.transform.localPosition;
        tween.to = amount;
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        var graphic = target.GetComponent<Graphic>();
        if (!graphic) return;
        var tween = Add(target, Kind.Fade, Get(args, "time", 1f));
        tween.graphic = graphic;
        tween.fromAlpha = graphic.color.a;
        tween.toAlpha = Get(args, "alpha", 0f);
    }

    static iTween Add(GameObject target, Kind kind, float duration)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.duration = duration;
        return tween;
    }

    static float Get(Hashtable args, string key, float fallback) =>
        args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed >= duration;
        float k = done ? 1f : elapsed / duration;
        switch (kind)
        {
            case Kind.Scale:
                transform.localScale = new Vector3(Mathf.Lerp(from.x, to.x, k), Mathf.Lerp(from.y, to.y, k), Mathf.Lerp(from.z, to.z, k));
                break;
            case Kind.Shake:
                transform.localPosition = done ? from : new Vector3(from.x + Random.Range(-to.x, to.x),
                    from.y + Random.Range(-to.y, to.y), from.z + Random.Range(-to.z, to.z));
                break;
            case Kind.Fade:
                if (graphic)
                {
                    var c = graphic.color;
                    c.a = Mathf.Lerp(fromAlpha, toAlpha, k);
                    graphic.color = c;
                }
                break;
        }
        if (done) Destroy(this);
    }
}
