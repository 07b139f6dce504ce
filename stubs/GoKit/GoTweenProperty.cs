// Stand-in for GoKit's tween properties: each one reads its start value and writes the eased value.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// These classes tween Transform position, localPosition, scale, localEulerAngles, localRotation
/// and shake, plus named float, int and Color members. GoKit's own set is larger, with named
/// Vector2 and Vector3 members and a material colour among others.
/// </summary>
internal abstract class GoTweenProperty
{
    protected readonly bool isRelative;

    protected GoTweenProperty(bool isRelative) { this.isRelative = isRelative; }

    // Checked when the tween is made, so a wrong target or name fails at the Go.to call.
    public abstract void Check(object target);

    // Reads the start value (when the tween starts, after its delay).
    public abstract void Begin(object target);

    // t is the time share 0..1, share the eased share of the way from start to end.
    public abstract void Apply(float t, float share);

    // Writes the final value; endShare is 1, or 0 for a punch that comes back to the start.
    public virtual void Finish(float endShare) { Apply(1f, endShare); }

    protected static Transform AsTransform(object target)
    {
        Transform transform = target as Transform;
        if (transform == null)
            throw new ArgumentException("GoKit: this tween property needs a live Transform as its target, not " + target);
        return transform;
    }

    protected static float Lerp(float a, float b, float share)
    {
        if (share == 1f) return b;
        if (share == 0f) return a;
        return a + (b - a) * share;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float share)
    {
        return new Vector3(Lerp(a.x, b.x, share), Lerp(a.y, b.y, share), Lerp(a.z, b.z, share));
    }
}

// position, localPosition, scale (localScale), localEulerAngles and localRotation of a Transform.
internal class GoTransformProperty : GoTweenProperty
{
    public enum Part { Position, LocalPosition, Scale, LocalEulerAngles, LocalRotation }

    readonly Part part;
    readonly Vector3 value;
    Transform transform;
    Vector3 start;
    Vector3 end;

    public GoTransformProperty(Part part, Vector3 value, bool isRelative) : base(isRelative)
    {
        this.part = part;
        this.value = value;
    }

    public override void Check(object target) { AsTransform(target); }

    public override void Begin(object target)
    {
        transform = AsTransform(target);
        start = Read();
        end = isRelative ? start + value : value;
        if (part == Part.LocalRotation)
        {
            // Each angle turns the short way round.
            end = start + new Vector3(ShortAngle(end.x - start.x), ShortAngle(end.y - start.y), ShortAngle(end.z - start.z));
        }
    }

    public override void Apply(float t, float share)
    {
        Write(Lerp(start, end, share));
    }

    Vector3 Read()
    {
        switch (part)
        {
            case Part.Position: return transform.position;
            case Part.LocalPosition: return transform.localPosition;
            case Part.Scale: return transform.localScale;
            default: return transform.localEulerAngles;
        }
    }

    void Write(Vector3 v)
    {
        switch (part)
        {
            case Part.Position: transform.position = v; break;
            case Part.LocalPosition: transform.localPosition = v; break;
            case Part.Scale: transform.localScale = v; break;
            default: transform.localEulerAngles = v; break;
        }
    }

    static float ShortAngle(float delta)
    {
        delta %= 360f;
        if (delta > 180f) delta -= 360f;
        if (delta < -180f) delta += 360f;
        return delta;
    }
}

// A random offset every frameMod-th frame, shrinking to nothing; the original value comes back at the end.
internal class GoShakeProperty : GoTweenProperty
{
    readonly Vector3 magnitude;
    readonly GoShakeType shakeType;
    readonly int frameMod;
    readonly bool useLocal;
    Transform transform;
    Vector3 original;
    int frame;

    public GoShakeProperty(Vector3 magnitude, GoShakeType shakeType, int frameMod, bool useLocal) : base(false)
    {
        this.magnitude = magnitude;
        this.shakeType = shakeType;
        this.frameMod = frameMod < 1 ? 1 : frameMod;
        this.useLocal = useLocal;
    }

    public override void Check(object target) { AsTransform(target); }

    public override void Begin(object target)
    {
        transform = AsTransform(target);
        original = Read();
        frame = 0;
    }

    public override void Apply(float t, float share)
    {
        frame++;
        if (frame % frameMod != 0) return;
        float left = 1f - t;
        Vector3 offset = new Vector3(
            UnityEngine.Random.Range(-magnitude.x, magnitude.x),
            UnityEngine.Random.Range(-magnitude.y, magnitude.y),
            UnityEngine.Random.Range(-magnitude.z, magnitude.z)) * left;
        Write(original + offset);
    }

    public override void Finish(float endShare) { Write(original); }

    Vector3 Read()
    {
        switch (shakeType)
        {
            case GoShakeType.Scale: return transform.localScale;
            case GoShakeType.Eulers: return useLocal ? transform.localEulerAngles : transform.eulerAngles;
            default: return useLocal ? transform.localPosition : transform.position;
        }
    }

    void Write(Vector3 v)
    {
        switch (shakeType)
        {
            case GoShakeType.Scale: transform.localScale = v; break;
            case GoShakeType.Eulers:
                if (useLocal) transform.localEulerAngles = v; else transform.eulerAngles = v;
                break;
            default:
                if (useLocal) transform.localPosition = v; else transform.position = v;
                break;
        }
    }
}

// A float, int or Color property or field of the target, found by name (public or not).
internal abstract class GoNamedProperty<T> : GoTweenProperty
{
    readonly string name;
    protected readonly T value;
    object target;
    PropertyInfo property;
    FieldInfo field;
    protected T start;
    protected T end;

    protected GoNamedProperty(string name, T value, bool isRelative) : base(isRelative)
    {
        this.name = name;
        this.value = value;
    }

    public override void Check(object target) { Find(target); }

    public override void Begin(object target)
    {
        this.target = target;
        Find(target);
        start = property != null ? (T)property.GetValue(target) : (T)field.GetValue(target);
        end = isRelative ? Add(start, value) : value;
    }

    public override void Apply(float t, float share)
    {
        object v = Between(share);
        if (property != null) property.SetValue(target, v);
        else field.SetValue(target, v);
    }

    protected abstract T Add(T a, T b);
    protected abstract T Between(float share);

    void Find(object target)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            PropertyInfo p = type.GetProperty(name, flags);
            if (p != null && p.PropertyType == typeof(T) && p.CanRead && p.CanWrite)
            {
                property = p;
                return;
            }
            FieldInfo f = type.GetField(name, flags);
            if (f != null && f.FieldType == typeof(T))
            {
                field = f;
                return;
            }
        }
        throw new ArgumentException("GoKit: " + target.GetType().Name + " has no " + typeof(T).Name + " property or field named " + name);
    }
}

internal class GoFloatProperty : GoNamedProperty<float>
{
    public GoFloatProperty(string name, float value, bool isRelative) : base(name, value, isRelative) { }
    protected override float Add(float a, float b) { return a + b; }
    protected override float Between(float share) { return Lerp(start, end, share); }
}

internal class GoIntProperty : GoNamedProperty<int>
{
    public GoIntProperty(string name, int value, bool isRelative) : base(name, value, isRelative) { }
    protected override int Add(int a, int b) { return a + b; }
    protected override int Between(float share)
    {
        if (share == 1f) return end;
        return start + (int)Math.Round((end - start) * (double)share);
    }
}

internal class GoColorProperty : GoNamedProperty<Color>
{
    public GoColorProperty(string name, Color value, bool isRelative) : base(name, value, isRelative) { }
    protected override Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
    protected override Color Between(float share)
    {
        return new Color(Lerp(start.r, end.r, share), Lerp(start.g, end.g, share), Lerp(start.b, end.b, share), Lerp(start.a, end.a, share));
    }
}
