// Stand-in for GoKit's ease and shake types, with the ease curves written out.
using System;

public enum GoEaseType
{
    Linear,
    QuadIn,
    QuadOut,
    QuadInOut,
    QuartIn,
    QuartOut,
    QuartInOut,
    BackIn,
    BackOut,
    ElasticOut,
    ElasticPunch
}

public enum GoShakeType
{
    Position,
    Scale,
    Eulers
}

// The ease curves: t runs 0..1 and the result is the share of the way from start to end.
internal static class GoEasing
{
    const float BackOvershoot = 1.70158f;
    const float ElasticPeriod = 0.3f;

    public static float Ease(GoEaseType type, float t)
    {
        switch (type)
        {
            case GoEaseType.QuadIn:
                return t * t;
            case GoEaseType.QuadOut:
                return t * (2f - t);
            case GoEaseType.QuadInOut:
                if (t < 0.5f) return 2f * t * t;
                return 1f - 2f * (1f - t) * (1f - t);
            case GoEaseType.QuartIn:
                return t * t * t * t;
            case GoEaseType.QuartOut:
                return 1f - Pow4(1f - t);
            case GoEaseType.QuartInOut:
                if (t < 0.5f) return 8f * Pow4(t);
                return 1f - 8f * Pow4(1f - t);
            case GoEaseType.BackIn:
                return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
            case GoEaseType.BackOut:
            {
                float u = t - 1f;
                return u * u * ((BackOvershoot + 1f) * u + BackOvershoot) + 1f;
            }
            case GoEaseType.ElasticOut:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                // Overshoots 1 and settles on it: a damped sine around the end.
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - ElasticPeriod / 4f) * 2 * Math.PI / ElasticPeriod)) + 1f;
            case GoEaseType.ElasticPunch:
                if (t <= 0f || t >= 1f) return 0f;
                // A damped sine from 0 back to 0 whose first swing reaches 1 (at t = period / 4).
                return (float)(Math.Pow(2, -10 * (t - ElasticPeriod / 4f)) * Math.Sin(t * 2 * Math.PI / ElasticPeriod));
            default:
                return t;
        }
    }

    // The share at the very end: 1, except for a punch, which comes back to the start.
    public static float EndShare(GoEaseType type)
    {
        return type == GoEaseType.ElasticPunch ? 0f : 1f;
    }

    static float Pow4(float x) { return x * x * x * x; }
}
