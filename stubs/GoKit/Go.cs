// Stand-in for GoKit's Go: makes tweens and runs them each frame on a driver object made on demand.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    // The driver; destroyed with everything else, which also drops its tweens.
    static Go instance;

    public static GoEaseType defaultEaseType = GoEaseType.Linear;

    readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        UnityEngine.Object unityObject = target as UnityEngine.Object;
        bool alive = ReferenceEquals(unityObject, null) ? target != null : unityObject != null;
        if (alive)
        {
            foreach (GoTweenProperty property in config.properties) property.Check(target);
        }
        GoTween tween = new GoTween(target, duration, config);
        Driver().tweens.Add(tween);
        return tween;
    }

    // Stops a tween without its onComplete; false when it was not running.
    public static bool removeTween(AbstractGoTween tween)
    {
        if (tween == null || tween.isRemoved) return false;
        tween.isRemoved = true;
        return instance != null && instance.tweens.Remove(tween);
    }

    public static void killAllTweensWithTarget(object target)
    {
        if (instance == null) return;
        foreach (AbstractGoTween tween in instance.tweens.ToArray())
        {
            if (tween.HasTarget(target)) removeTween(tween);
        }
    }

    internal static void ResetState()
    {
        defaultEaseType = GoEaseType.Linear;
    }

    static Go Driver()
    {
        if (instance == null)
        {
            instance = new GameObject("GoKit").AddComponent<Go>();
        }
        return instance;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        foreach (AbstractGoTween tween in tweens.ToArray())
        {
            // An earlier tween's onComplete may have removed this one.
            if (tween.isRemoved) continue;
            if (tween.TargetIsGone())
            {
                removeTween(tween);
                continue;
            }
            if (tween.isPaused) continue;
            if (tween.Advance(deltaTime))
            {
                removeTween(tween);
                tween.Complete();
            }
        }
    }
}
