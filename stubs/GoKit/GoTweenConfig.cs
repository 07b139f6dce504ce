// Stand-in for GoKit's GoTweenConfig: the list of what a tween changes, its delay, ease and onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GoKit's own config has more than these setters, for example setEaseType and setIterations. Here
/// the ease can't be set per tween: it is copied from Go.defaultEaseType when the config is made.
/// </summary>
public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal float delay;
    internal GoEaseType easeType = Go.defaultEaseType;
    internal Action<AbstractGoTween> onCompleteHandler;

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        return Add(new GoTransformProperty(GoTransformProperty.Part.Position, endValue, isRelative));
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        return Add(new GoTransformProperty(GoTransformProperty.Part.LocalPosition, endValue, isRelative));
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        return Add(new GoTransformProperty(GoTransformProperty.Part.Scale, endValue, isRelative));
    }

    public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
    {
        return Add(new GoTransformProperty(GoTransformProperty.Part.LocalEulerAngles, endValue, isRelative));
    }

    // Rotation to the given euler angles, each angle the short way round.
    public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
    {
        return Add(new GoTransformProperty(GoTransformProperty.Part.LocalRotation, endValue, isRelative));
    }

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        return Add(new GoFloatProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
    {
        return Add(new GoIntProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
    {
        return Add(new GoColorProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
    {
        return Add(new GoShakeProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties));
    }

    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }

    GoTweenConfig Add(GoTweenProperty property)
    {
        properties.Add(property);
        return this;
    }
}
