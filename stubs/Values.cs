// Stand-in of the Unity engine's values and static services, written from the game's calls; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    // An own easing: a critically damped spring that settles in about smoothTime.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 6 / smoothTime;
        currentVelocity += ((target - current) * (omega * omega) - currentVelocity * (2 * omega)) * Time.deltaTime;
        return current + currentVelocity * Time.deltaTime;
    }
}

// A rotation about z only, in degrees, positive anticlockwise: the game is 2D.
public struct Quaternion
{
    internal readonly float angle;

    internal Quaternion(float angle) => this.angle = angle;

    public static Quaternion identity => new Quaternion(0);
    public Vector3 eulerAngles => new Vector3(0, 0, angle);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.angle + b.angle);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        double r = q.angle * Math.PI / 180;
        float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
        return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;

    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next((1 << 24) + 1) / (1 << 24);
}

public static class Time
{
    /// <summary>
    /// A fixed 0.02 s every frame, where Unity gives the measured frame time.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public enum KeyCode
{
    F,
    Mouse0
}

// The host's side is SetKey and SetAxis; GetKeyDown and GetKeyUp hold for the first frame after the state changed.
public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetKey(KeyCode key, bool pressed)
    {
        if (pressed ? held.Add(key) : held.Remove(key))
        {
            (pressed ? down : up).Add(key);
        }
    }

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    /// <summary>
    /// The set value comes back as it is; Unity eases keyboard axes toward it over several frames.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
    }

    internal static void Clear()
    {
        EndFrame();
        held.Clear();
        axes.Clear();
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public struct Rect
{
}

public class GUIContent
{
}

public static class GUI
{
    public static bool enabled = true;
}

public abstract class PropertyAttribute : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
}
