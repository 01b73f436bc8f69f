// A small replacement for DOTween, not DOTween itself: DOMoveY tweens that advance with the engine's frames.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public class Tweener
{
    Transform target;
    float endValue, duration;
    bool speedBased;
    TweenCallback complete;

    internal Tweener(Transform target, float endValue, float duration)
    {
        this.target = target;
        this.endValue = endValue;
        this.duration = duration;
        Engine.Run(target, Play());
    }

    public Tweener SetSpeedBased()
    {
        speedBased = true;
        return this;
    }

    public Tweener OnComplete(TweenCallback action)
    {
        complete = action;
        return this;
    }

    IEnumerator Play()
    {
        yield return null;
        float start = target.position.y;
        float time = speedBased ? Math.Abs(endValue - start) / duration : duration;
        for (float played = Time.deltaTime; played < time; played += Time.deltaTime)
        {
            Move(start + (endValue - start) * played / time);
            yield return null;
        }
        Move(endValue);
        if (complete != null)
        {
            complete();
        }
    }

    void Move(float y)
    {
        Vector3 position = target.position;
        position.y = y;
        target.position = position;
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOMoveY(this Transform target, float endValue, float duration)
    {
        return new Tweener(target, endValue, duration);
    }
}
