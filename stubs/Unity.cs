// plain stand-in for the Unity engine: only the members that the mod calls
using System;

namespace UnityEngine;

public class MonoBehaviour
{
}

public static class Debug
{
}

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
}

public struct Color
{
    /// <summary>
    /// Unity's Color also has r and a. This one has only g and b.
    /// </summary>
    public float g;
    public float b;
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
    // where value lies between a and b, clamped to 0..1
    public static float InverseLerp(float a, float b, float value) => a == b ? 0f : Clamp((value - a) / (b - a), 0f, 1f);
    public static float Max(float a, float b) => Math.Max(a, b);
    public static float Pow(float f, float p) => (float)Math.Pow(f, p);
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    // the upper end is left out
    public static int Range(int min, int max) => random.Next(min, max);
}
