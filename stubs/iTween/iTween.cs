// Stands in for iTween (tweening library): each tween is an iTween component on its target that steps
// by Time.deltaTime every frame, applies the eased value, calls "onupdate" by name with it, and
// "oncomplete" by name at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Value, Color, Scale }

    Kind _kind;
    Hashtable _args;
    float _time;
    float _elapsed;
    float _fromValue, _toValue;
    Color _fromColor, _toColor;
    Vector3 _fromScale, _toScale;

    /// <summary>
    /// Pairs the arguments as key, value, key, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Tweens a number from "from" to "to"; the target only hears of it through "onupdate".
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Value);
        tween._fromValue = Convert.ToSingle(args["from"]);
        tween._toValue = Convert.ToSingle(args["to"]);
    }

    /// <summary>
    /// Tweens the material colour of the target's renderers and the colour of its lights to "color".
    /// </summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Color);
        Renderer renderer = target.GetComponentInChildren<Renderer>();
        Light light = target.GetComponentInChildren<Light>();
        tween._fromColor = renderer != null ? renderer.material.color : light != null ? light.color : Color.white;
        tween._toColor = (Color)args["color"];
    }

    /// <summary>
    /// Tweens the local scale to "scale", or to the "x", "y", "z" given.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Scale);
        Vector3 from = target.transform.localScale;
        Vector3 to = args.Contains("scale") ? (Vector3)args["scale"] : from;
        if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
        tween._fromScale = from;
        tween._toScale = to;
    }

    /// <summary>
    /// Ends every tween on the target, without "oncomplete".
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Finish();
        }
    }

    /// <summary>
    /// A new tween replaces a running one of the same kind on the same object; value tweens only
    /// when they feed the same "onupdate" (a logo runs several at once, one per value).
    /// </summary>
    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.enabled && running._kind == kind && (kind != Kind.Value || Equals(running._args["onupdate"], args["onupdate"]))) running.Finish();
        }
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        tween._time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        return tween;
    }

    void Finish()
    {
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float t = _time > 0 ? Mathf.Clamp01(_elapsed / _time) : 1f;
        float eased = t < 1f ? Ease((string)_args["easetype"], t) : 1f;

        switch (_kind)
        {
            case Kind.Value:
                float value = _fromValue + (_toValue - _fromValue) * eased;
                if (_args.Contains("onupdate"))
                {
                    gameObject.SendMessage((string)_args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case Kind.Color:
                Color color = Color.Lerp(_fromColor, _toColor, eased);
                foreach (Renderer renderer in GetComponentsInChildren<Renderer>()) renderer.material.color = color;
                foreach (Light light in GetComponentsInChildren<Light>()) light.color = color;
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(_fromScale, _toScale, eased);
                break;
        }

        if (t >= 1f)
        {
            Finish();
            if (_args.Contains("oncomplete"))
            {
                gameObject.SendMessage((string)_args["oncomplete"], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// The ease curves the game names; iTween's default is easeOutExpo, and unknown names run linear.
    /// </summary>
    static float Ease(string easeType, float t)
    {
        switch (easeType ?? "easeOutExpo")
        {
            case "easeInQuad": return t * t;
            case "easeOutQuad": return t * (2f - t);
            case "easeInOutQuad": return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case "easeOutQuart": return 1f - Mathf.Pow(1f - t, 4f);
            case "easeOutExpo": return 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }
}
