// Stand-in for LeanTween (tweening library for Unity): moveY on a RectTransform, linear, advanced
// by the frames' scaled time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub's LTDescr holds only the tween's state; LeanTween's LTDescr also has setters for
/// easing, delay and completion callbacks.
/// </summary>
public class LTDescr
{
    internal RectTransform Target;
    internal float From;
    internal float To;
    internal float Duration;
    internal float Passed;
    internal bool Started;
}

public static class LeanTween
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        LTDescr tween = new LTDescr();
        tween.Target = rectTrans;
        tween.To = to;
        tween.Duration = time;
        _tweens.Add(tween);
        return tween;
    }

    internal static void Update(float dt)
    {
        foreach (LTDescr tween in _tweens.ToArray())
        {
            if (tween.Target == null)
            {
                _tweens.Remove(tween);
                continue;
            }
            Vector3 p = tween.Target.localPosition;
            if (!tween.Started)
            {
                tween.Started = true;
                tween.From = p.y;
            }
            tween.Passed += dt;
            float k = tween.Duration > 0 ? Mathf.Clamp(tween.Passed / tween.Duration, 0, 1) : 1;
            p.y = tween.From + (tween.To - tween.From) * k;
            tween.Target.localPosition = p;
            if (k >= 1)
                _tweens.Remove(tween);
        }
    }

    internal static void Clear()
    {
        _tweens.Clear();
    }
}
