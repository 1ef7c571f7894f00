// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0f, 0f);

    public Vector2 normalized
    {
        get
        {
            float length = ((Vector3)this).magnitude;
            return length > 0f ? this * (1f / length) : zero;
        }
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    // A critically damped spring that settles on target in about smoothTime, one step of Time.deltaTime a call.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 2f / smoothTime;
        Vector3 acceleration = (target - current) * (omega * omega) - currentVelocity * (2f * omega);
        currentVelocity += acceleration * Time.deltaTime;
        return current + currentVelocity * Time.deltaTime;
    }
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r;
    public float g;
    public float b;

    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color red => new Color(1f, 0f, 0f);

    public static Color Lerp(Color a, Color b, float t)
    {
        return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t));
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max)
    {
        return Math.Clamp(value, min, max);
    }

    public static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * Clamp(t, 0f, 1f);
    }

    public static float PingPong(float t, float length)
    {
        return length - Math.Abs(t % (2f * length) - length);
    }
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive)
    {
        return random.Next(minInclusive, maxExclusive);
    }
}
