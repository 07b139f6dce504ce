// Stand-in for GoKit's AbstractGoTween and GoTween: a running tween that Go advances each frame.
using System;
using System.Collections.Generic;

public abstract class AbstractGoTween
{
    internal bool isPaused;
    internal bool isRemoved;

    // Stops the tween for good, without its onComplete.
    public void destroy()
    {
        Go.removeTween(this);
    }

    public void pause()
    {
        isPaused = true;
    }

    public void play()
    {
        isPaused = false;
    }

    // Moves the tween on by deltaTime; true when it has ended.
    internal abstract bool Advance(float deltaTime);

    internal abstract bool HasTarget(object target);

    // The target is a destroyed Unity object: the tween ends quietly.
    internal abstract bool TargetIsGone();

    internal abstract void Complete();
}

/// <summary>
/// Each tween runs once from start to end, with only a delay, an ease and an onComplete. GoKit's
/// own GoTween also has iterations, loop types and a time scale, which this stub leaves out.
/// </summary>
public class GoTween : AbstractGoTween
{
    readonly object target;
    readonly float duration;
    readonly float delay;
    readonly GoEaseType easeType;
    readonly List<GoTweenProperty> properties;
    readonly Action<AbstractGoTween> onComplete;
    float elapsed;
    bool started;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        delay = config.delay;
        easeType = config.easeType;
        properties = new List<GoTweenProperty>(config.properties);
        onComplete = config.onCompleteHandler;
    }

    internal override bool Advance(float deltaTime)
    {
        elapsed += deltaTime;
        if (elapsed < delay) return false;
        if (!started)
        {
            started = true;
            foreach (GoTweenProperty property in properties) property.Begin(target);
        }
        float t = duration > 0f ? (elapsed - delay) / duration : 1f;
        if (t >= 1f)
        {
            float endShare = GoEasing.EndShare(easeType);
            foreach (GoTweenProperty property in properties) property.Finish(endShare);
            return true;
        }
        float share = GoEasing.Ease(easeType, t);
        foreach (GoTweenProperty property in properties) property.Apply(t, share);
        return false;
    }

    internal override bool HasTarget(object other)
    {
        return ReferenceEquals(target, other);
    }

    internal override bool TargetIsGone()
    {
        UnityEngine.Object unityObject = target as UnityEngine.Object;
        return !ReferenceEquals(unityObject, null) && unityObject == null;
    }

    internal override void Complete()
    {
        if (onComplete != null) onComplete(this);
    }
}
