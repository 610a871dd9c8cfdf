// Stand-in for Unity's engine: its value types and the transform hierarchy, written from what the
// game's scripts call. It is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    /// <summary>
    /// Unity also defines a number times a vector and a unary minus; this stub defines neither.
    /// </summary>
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target - current;
        float distance = toTarget.magnitude;
        return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    // Turns a vector: v + 2w(u x v) + 2u x (u x v), u the vector part.
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        float half = angle * MathF.PI / 360;
        Vector3 a = axis.normalized * MathF.Sin(half);
        return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    // Yaw about the world's up, then pitch: no roll, as with Unity's default up vector.
    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 f = forward.normalized;
        return AngleAxis(MathF.Atan2(f.x, f.z) * 180 / MathF.PI, Vector3.up) * AngleAxis(-MathF.Asin(f.y) * 180 / MathF.PI, new Vector3(1, 0, 0));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        float sign = dot < 0 ? -1 : 1;
        float angle = MathF.Acos(Mathf.Clamp(dot * sign, 0, 1));
        // Nearly equal rotations blend linearly.
        float wa = 1 - t, wb = t;
        if (angle > 1e-3f)
        {
            wa = MathF.Sin((1 - t) * angle) / MathF.Sin(angle);
            wb = MathF.Sin(t * angle) / MathF.Sin(angle);
        }
        wb *= sign;
        var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color red => new Color(1, 0, 0, 1);
    public static Color white => new Color(1, 1, 1, 1);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Floor(float f) => MathF.Floor(f);
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
}

public static class Random
{
    static readonly System.Random s_Random = new();

    // The maximum is left out.
    public static int Range(int min, int max) => s_Random.Next(min, max);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    Transform m_Parent;
    readonly List<Transform> m_Children = new();

    // Keeps the local values, as SetParent(parent, false) does.
    public Transform parent
    {
        get => m_Parent;
        set
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = value;
            value?.m_Children.Add(this);
        }
    }

    public Vector3 position
    {
        get => m_Parent is null ? localPosition : m_Parent.TransformPoint(localPosition);
        set => localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => m_Parent is null ? localRotation : m_Parent.rotation * localRotation;
        set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }

    public Vector3 up => rotation * Vector3.up;

    // The scales multiplied down the hierarchy, rotations ignored.
    internal Vector3 lossyScale => m_Parent is null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

    public Vector3 TransformPoint(Vector3 point) => position + TransformVector(point);

    public Vector3 TransformVector(Vector3 vector)
    {
        Vector3 v = localRotation * Vector3.Scale(localScale, vector);
        return m_Parent is null ? v : m_Parent.TransformVector(v);
    }

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 p = Quaternion.Inverse(localRotation) * ((m_Parent is null ? point : m_Parent.InverseTransformPoint(point)) - localPosition);
        return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
    }

    public void LookAt(Transform target) => LookAt(target.position);

    public void LookAt(Vector3 worldPosition)
    {
        if ((worldPosition - position).magnitude > 0)
            rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        Quaternion turn = Quaternion.AngleAxis(angle, axis);
        position = point + turn * (position - point);
        rotation = turn * rotation;
    }

    // Walks the direct children.
    public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
}
