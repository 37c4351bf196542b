// Stand-in for Unity's value types and helpers (Vector2, Vector3, Quaternion, Mathf, Random, Time,
// Debug, SerializeField, SystemInfo): only the members the game's scripts call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Minimal value types and static helpers. Vectors have a few operators, rotations are kept as
    /// Euler angles only, and Random, Time, Debug and SystemInfo forward to System.Random,
    /// EngineHost, the console and the environment.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Kept as Euler angles in degrees, the only form the scripts use.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.FrameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name, not a per-device identifier as Unity does.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
